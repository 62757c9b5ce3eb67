/*
 * Registers a broker account. Checks run in order: username, both passwords, password match,
 * unused username, domain length and unused domain. The first failure shows an alert and reloads a
 * blank form. When all pass, a Member with usertype 3 is added, read back by username to get its
 * uid, and a Broker row linked to that uid is added.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraleBex.Core.Factory;
using BraleBex.Core.Business;
using BraleBex.Core.Common;
using BraleBex.Core.Model;

namespace BraleBex.Web
{
    public partial class register_broker : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void btnRegister_Click(object sender, EventArgs e)
        {
            string username = txtusername.Text.Trim();
            string password = txtpassword.Text.Trim();
            string repassword = txtrepassword.Text.Trim();
            string domainchar = txtdomainchar.Text.Trim();
            // Each failure reloads register_broker.aspx from scratch, so the user must retype
            // every field.
            if (string.IsNullOrEmpty(username))
            {
                Page.ClientScript.RegisterStartupScript(this.GetType(), "RegisterTips", "<script language=\"javascript\">alert('请填写用户名！');window.location='register_broker.aspx';</script>");
            }
            else if (string.IsNullOrEmpty(password) || string.IsNullOrEmpty(repassword))
            {
                Page.ClientScript.RegisterStartupScript(this.GetType(), "RegisterTips", "<script language=\"javascript\">alert('请填写密码！');window.location='register_broker.aspx';</script>");
            }
            else if (password != repassword)
            {
                Page.ClientScript.RegisterStartupScript(this.GetType(), "RegisterTips", "<script language=\"javascript\">alert('两次输入的密码不相同！');window.location='register_broker.aspx';</script>");
            }
            else
            {
                // A non-null result means the username is taken.
                Core.Model.Member existsMember = MemberFactory.GetMemberByUsername(username);
                if (existsMember != null)
                {
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "RegisterTips", "<script language=\"javascript\">alert('此用户名不可用，请更换其他用户名！');window.location='register_broker.aspx';</script>");
                }
                else if (domainchar.Length < 5)
                {
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "RegisterTips", "<script language=\"javascript\">alert('二级域名最少5个字符！');window.location='register_broker.aspx';</script>");
                }
                else if (BrokerFactory.GetUidByDomainchar(domainchar) != 0)
                {
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "RegisterTips", "<script language=\"javascript\">alert('您填写的二级域名已被使用，请更换其他域名！');window.location='register_broker.aspx';</script>");
                }
                else
                {
                    //注册会员
                    Core.Model.Member member = new Core.Model.Member();
                    member.avatar = string.Empty;
                    member.companyaddress = txtaddress.Text.Trim();
                    member.companyname = txtbrokername.Text.Trim();
                    member.companytel = txttel.Text.Trim();
                    member.datecreated = DateTime.Now;
                    member.email = txtemail.Text.Trim();
                    member.ischecked = false;
                    member.lastvisit = DateTime.Now;
                    // Only the value from Utils.MD5 of the password is stored.
                    member.password = Utils.MD5(password);
                    member.realname = txtrealname.Text.Trim();
                    member.tel = txttel.Text.Trim();
                    member.username = username;
                    // The same phone value fills both companytel and tel.
                    member.usertype = 3;
                    member.visittimes = 1;
                    MemberFactory.AddMember(member);
                    //注册中介
                    Core.Model.Member registeredMember = MemberFactory.GetMemberByUsername(member.username);
                    Core.Model.Broker broker = new Core.Model.Broker();
                    broker.address = member.companyaddress;
                    broker.announcement = string.Empty;
                    broker.brokername = member.companyname;
                    broker.datecreated = DateTime.Now;
                    broker.dateupdated = DateTime.Now;
                    broker.domainchar = domainchar;
                    broker.email = member.email;
                    broker.includepic = string.Empty;
                    // Both the member and the broker start unchecked, which matches the success
                    // message telling the user to wait for approval.
                    broker.ischecked = false;
                    broker.jobinfo = string.Empty;
                    broker.logo = string.Empty;
                    // The broker period ends twelve months after registration.
                    broker.perioddate = DateTime.Now.AddMonths(12);
                    broker.qq = string.Empty;
                    broker.rentalcount = 0;
                    broker.resume = string.Empty;
                    broker.sellcount = 0;
                    broker.tel = member.tel;
                    broker.topad = string.Empty;
                    broker.uid = registeredMember.uid;
                    broker.views = 0;
                    BrokerFactory.AddBroker(broker);

                    // This alert appears only after both inserts, then sends the browser to the
                    // home page.
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "RegisterTips", "<script language=\"javascript\">alert('注册成功，请等待管理员审核通过，点击确定转到首页！');window.location='default.aspx';</script>");
                }
            }
        }
    }
}
