/*
 * Change-password page for the logged-in member. Page_Load sends anonymous users to the login
 * page. On submit, the old password is hashed with Utils.MD5 and compared with the stored value.
 * On a match, the new password's hash is saved and the user goes to the result page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraleBex.Core.Business;
using BraleBex.Core.Factory;
using BraleBex.Core.Model;
using BraleBex.Core.Common;


namespace BraleBex.Web.member
{
    public class password : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected siteheader siteheader1;
        protected membernav membernav1;
        protected TextBox txtoldpwd;
        protected RequiredFieldValidator rfvforoldpwd;
        protected TextBox txtnewpwd;
        protected RequiredFieldValidator rfvfornewpwd;
        protected TextBox txtrepwd;
        protected RequiredFieldValidator rfvforrepwd;
        protected CompareValidator cvpwd;
        protected Button btnPost;
        protected sitefooter sitefooter1;

        protected void Page_Load(object sender, EventArgs e)
        {
            LoginMember loginmember = Security.Check();
            if (loginmember == null)
            {
                Response.Redirect("/login.aspx");
            }
        }

        protected void btnPost_Click(object sender, EventArgs e)
        {
            LoginMember loginmember = Security.Check();
            Member info = MemberFactory.GetMemberByUid(loginmember.uid);
            // The input is trimmed before hashing, so leading and trailing spaces are never part
            // of the password. The comparison is between hash strings.
            string oldpassword = Utils.MD5(txtoldpwd.Text.Trim());
            if (oldpassword != info.password)
            {
                // On a mismatch, an alert script reloads password.aspx, which discards everything
                // the user entered.
                ClientScript.RegisterStartupScript(this.GetType(), "AddEditTips", "<script language=\"javascript\">alert('旧密码不正确！');window.location='password.aspx';</script>");
            }
            else
            {
                string newpassword = Utils.MD5(txtnewpwd.Text.Trim());
                info.password = newpassword;
                // Only the password field changes, but the whole member record is written back.
                MemberFactory.UpdateMember(info);
                Response.Redirect("opresult.aspx?t=password");
            }
        }
    }
}
