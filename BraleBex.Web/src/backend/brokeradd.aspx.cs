/*
 * Admin form that creates a broker account in two steps: first a member record with usertype 3,
 * then a broker record linked to that member by uid. If the username is already taken, an alert
 * sends the admin back to an empty form and nothing is saved. The broker's expiry date is the
 * current time plus the number of months typed in the period box.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraleBex.Core.Business;
using BraleBex.Core.Model;
using BraleBex.Core.Factory;
using BraleBex.Core.Common;

namespace BraleBex.Web.backend
{
    public partial class brokeradd : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Security.CheckAdministerAndRedirect();
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Stops if any validator on the page reported invalid input.
            if (!Page.IsValid) return;
            string username = txtusername.Text.Trim();
            string password = txtpassword.Text.Trim();
            string email = txtemail.Text.Trim();
            string realname = txtrealname.Text.Trim();

            Member existMember = MemberFactory.GetMemberByUsername(username);
            if (existMember != null)
            {
                Page.ClientScript.RegisterStartupScript(this.GetType(), "RegisterTips",
                    "<script language=\"javascript\">alert('此用户名不可用，请更换其他用户名！');window.location='brokeradd.aspx';</script>");
            }
            else
            {
                Member member = new Member();
                member.avatar = string.Empty;
                member.companyaddress = string.Empty;
                member.companyname = string.Empty;
                member.companytel = string.Empty;
                member.datecreated = DateTime.Now;
                member.email = email;
                member.ischecked = true;
                member.lastvisit = DateTime.Now;
                // The stored password is Utils.MD5 of the trimmed text, not the text itself.
                member.password = Utils.MD5(password);
                member.realname = realname;
                member.tel = string.Empty;
                member.username = username;
                member.usertype = 3;
                member.visittimes = 1;
                MemberFactory.AddMember(member);

                //插入中介
                Member readMember = MemberFactory.GetMemberByUsername(username);

                // The member has just been read back by username, and its uid links this broker to
                // the new account.
                Broker broker = new Broker();
                broker.address = txtaddress.Text.Trim();
                broker.announcement = string.Empty;
                broker.brokername = txtbrokername.Text.Trim();
                broker.datecreated = DateTime.Now;
                broker.dateupdated = DateTime.Now;
                broker.domainchar = txtdomainchar.Text.Trim();
                broker.email = email;
                broker.includepic = string.Empty;
                broker.ischecked = true;
                broker.jobinfo = string.Empty;
                broker.logo = string.Empty;
                // int.Parse throws if the months box is empty or not a whole number. Example: 12
                // sets the expiry one year from now.
                broker.perioddate = DateTime.Now.AddMonths(int.Parse(txtperioddate.Text.Trim()));
                broker.qq = string.Empty;
                broker.rentalcount = 0;
                broker.resume = string.Empty;
                broker.sellcount = 0;
                broker.tel = string.Empty;
                broker.topad = string.Empty;
                broker.uid = readMember.uid;
                broker.views = 0;
                BrokerFactory.AddBroker(broker);

                // After the success alert, the browser navigates to the broker list.
                Page.ClientScript.RegisterStartupScript(this.GetType(), "RegisterTips",
                    "<script language=\"javascript\">alert('成功注册房产中介网店！');window.location='brokerlist.aspx';</script>");
            }
        }
    }
}
