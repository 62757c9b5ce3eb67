/*
 * Lets a logged-in broker edit their shop details. On every request Page_Load sends anyone who is
 * not logged in, or not a broker, to the login page. On the first GET it fills the form from the
 * broker record. The save handler reloads that record, copies the trimmed form fields over it,
 * stores it and redirects to the result page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BraleBex.Core.Factory;
using BraleBex.Core.Model;
using BraleBex.Core.Business;

namespace BraleBex.Web.member
{
    public class broker : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected siteheader siteheader1;
        protected membernav membernav1;
        protected Label lblusername;
        protected Label ltlsitetips;
        protected TextBox txtbrokername;
        protected TextBox txtaddress;
        protected TextBox txttel;
        protected TextBox txtqq;
        protected TextBox txtemail;
        protected TextBox txtannouncement;
        protected TextBox txtresume;
        protected Button btnSave;
        protected sitefooter sitefooter1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // On postbacks this also runs before btnSave_Click, so the save is only reached by a
            // logged-in broker.
            LoginMember loginMember = Security.Check();//判断是否登录
            if (loginMember == null)
            {
                Response.Redirect("/login.aspx");
                return;
            }
            // Redirect ends the response, so the return only matters if that stop does not happen.
            if (!loginMember.IsBroker)
            {
                Response.Redirect("/login.aspx");//不是代理
                 
                return;
            }
            // Filling only on the first GET keeps the user's posted edits from being overwritten
            // before btnSave_Click reads them.
            if (!Page.IsPostBack)
            {
                //获得原来的修改值
                Broker bkinfo = BrokerFactory.GetBrokerByUid(loginMember.uid);
                //绑定账号类型及账号名称
                lblusername.Text = loginMember.username;
                // The shop address is built from the broker's domainchar as a subdomain of the
                // site.
                ltlsitetips.Text = "您的网店地址：<a href='http://" + bkinfo.domainchar + ".homesite.example' target='_blank' style='color:red'>" + bkinfo.domainchar + ".homesite.example</a>";
                txtbrokername.Text = bkinfo.brokername;
                txtaddress.Text = bkinfo.address;
                txtannouncement.Text = bkinfo.announcement;
                txtemail.Text = bkinfo.email;
                txtqq.Text = bkinfo.qq;
                txtresume.Text = bkinfo.resume;
                txttel.Text = bkinfo.tel;


            }
        }
  

        protected void btnSave_Click(object sender, EventArgs e)
        {
            //获得修改后的值
                LoginMember loginMember = Security.Check();//判断是否登录
                // The stored record is loaded first, so fields that the form does not show keep
                // their values.
                Broker bkinfo = BrokerFactory.GetBrokerByUid(loginMember.uid);
                bkinfo.brokername = txtbrokername.Text.Trim();
                bkinfo.address = txtaddress.Text.Trim();
                bkinfo.tel = txttel.Text.Trim();
                bkinfo.qq = txtqq.Text.Trim();
                bkinfo.email = txtemail.Text.Trim();
                bkinfo.announcement = txtannouncement.Text.Trim();
                bkinfo.resume = txtresume.Text.Trim();
                //更新并重定向
                BrokerFactory.UpdateBroker(bkinfo);
                // Redirect after saving keeps a browser refresh from posting the form again.
                Response.Redirect("opresult.aspx?t=broker");
        }
    }
}
