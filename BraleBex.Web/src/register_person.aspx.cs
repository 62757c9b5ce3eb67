/*
 * Registration form for ordinary members, who get usertype 1. The click handler checks, in order,
 * that the username is filled, that both passwords are filled and that they match; each failure
 * registers an alert that reloads the form. A taken username is refused. Otherwise a checked
 * member is saved with Utils.MD5 of the password, and the user is sent to the login page.
 * Page_Load redirects every request to the site root.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraleBex.Core.Model;
using BraleBex.Core.Business;
using BraleBex.Core.Factory;
using BraleBex.Core.Common;

namespace BraleBex.Web
{
    public partial class register_person : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, before any click handler.
            Response.Redirect("/");
        }

        protected void btnRegister_Click(object sender, EventArgs e)
        {
            string username = txtusername.Text.Trim();
            string password = txtpassword.Text.Trim();
            string repassword = txtrepassword.Text.Trim();

            // Each failed check returns right after registering its alert, so only one message is
            // shown per click.
            if (string.IsNullOrEmpty(username))
            {
                Page.ClientScript.RegisterStartupScript(this.GetType(), "RegisterTips",
                    "<script language=\"javascript\">alert('请填写用户名！');window.location='register_person.aspx';</script>");
                return;
            }

            if (string.IsNullOrEmpty(password) || string.IsNullOrEmpty(repassword))
            {
                Page.ClientScript.RegisterStartupScript(this.GetType(), "RegisterTips",
                     "<script language=\"javascript\">alert('请填写密码！');window.location='register_person.aspx';</script>");
                return;
            }

            if (password != repassword)
            {
                Page.ClientScript.RegisterStartupScript(this.GetType(), "RegisterTips",
                    "<script language=\"javascript\">alert('两次输入的密码不相同！');window.location='register_person.aspx';</script>");
                return;
            }

            Member existMember = MemberFactory.GetMemberByUsername(username);
            if (existMember != null)
            {
                Page.ClientScript.RegisterStartupScript(this.GetType(), "RegisterTips",
                    "<script language=\"javascript\">alert('此用户名不可用，请更换其他用户名！');window.location='register_person.aspx';</script>");
            }
            else
            {
                Member member = new Member();
                member.avatar = string.Empty;
                member.companyaddress = string.Empty;
                member.companyname = string.Empty;
                member.companytel = string.Empty;
                member.datecreated = DateTime.Now;
                member.email = txtemail.Text.Trim();
                member.ischecked = true;
                member.lastvisit = DateTime.Now;
                // The password is compared above as trimmed text and stored as Utils.MD5 of that
                // text.
                member.password = Utils.MD5(password);
                member.realname = string.Empty;
                member.tel = string.Empty;
                member.username = username;
                // Usertype 1 here, whereas the admin broker form creates usertype 3.
                member.usertype = 1;
                member.visittimes = 1;
                MemberFactory.AddMember(member);

                Page.ClientScript.RegisterStartupScript(this.GetType(), "RegisterTips",
                    "<script language=\"javascript\">alert('注册成功，点击确定转到登陆页！');window.location='login.aspx';</script>");
            }
        }
    }
}
