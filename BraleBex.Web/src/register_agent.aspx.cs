/*
 * Registers an agent account. The handler checks for a username, for both password fields and for
 * matching passwords, then rejects a username that already exists. It stores a new member with
 * type 2 and the MD5 of the password, then tells the user to log in. Each failure shows an alert
 * and reloads this page, so the form starts empty again.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraleBex.Core.Common;
using BraleBex.Core.Factory;
using BraleBex.Core.Model;

namespace BraleBex.Web
{
    public class register_agent : System.Web.UI.Page 
    {
        protected siteheader siteheader1;
        protected TextBox txtusername;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox txtemail;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected TextBox txtpassword;
        protected RequiredFieldValidator RequiredFieldValidator3;
        protected TextBox txtrepassword;
        protected RequiredFieldValidator RequiredFieldValidator4;
        protected CompareValidator CompareValidator1;
        protected TextBox txtrealname;
        protected RequiredFieldValidator RequiredFieldValidator5;
        protected TextBox txtcompanyname;
        protected RequiredFieldValidator RequiredFieldValidator6;
        protected TextBox txtcompanyaddress;
        protected RequiredFieldValidator RequiredFieldValidator7;
        protected TextBox txtcompanytel;
        protected RequiredFieldValidator RequiredFieldValidator8;
        protected Button btnRegister;
        protected sitefooter sitefooter1;

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void btnRegister_Click(object sender, EventArgs e)
        { 
            //获得表单数据
            string username = txtusername.Text.Trim();
            string pwd = txtpassword.Text.Trim();
            string repwd = txtrepassword.Text.Trim();

            // The trimmed values are checked on the server as well, so input made only of spaces
            // fails here.
            if (string.IsNullOrEmpty(username ))
            {
                ClientScript.RegisterStartupScript(this.GetType(), "RegisterTips", "<script language=\"javascript\">alert('请填写用户名！');window.location='register_agent.aspx';</script>");
                return;
            }
            if (string.IsNullOrEmpty(pwd) || string.IsNullOrEmpty(repwd))
            {
                ClientScript.RegisterStartupScript(this.GetType(), "RegisterTips", "<script language=\"javascript\">alert('请填写密码！');window.location='register_agent.aspx';</script>");
                return;
            }
            // Passwords are compared after trimming, so "abc " and "abc" count as the same.
            if (pwd != repwd)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "RegisterTips", "<script language=\"javascript\">alert('两次输入的密码不相同！');window.location='register_agent.aspx';</script>");
                return;
            }

            //如果检查用户名已存在
            Member memberInfo = MemberFactory.GetMemberByUsername(username);
            if (memberInfo != null)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "RegisterTips", "<script language=\"javascript\">alert('此用户名不可用，请更换其他用户名！');window.location='register_agent.aspx';</script>");
                return;
            }

            //构建model
            Member model = new Member();
            model.avatar = string.Empty;
            model.companyaddress = txtcompanyaddress.Text.Trim();
            model.companyname = txtcompanyname.Text.Trim();
            model.companytel = txtcompanytel.Text.Trim();
            model.datecreated = DateTime.Now;
            model.email = txtemail.Text.Trim();
            model.ischecked = true;
            model.lastvisit = DateTime.Now;
            // Only the Utils.MD5 result of the trimmed password is stored on the member.
            model.password = Utils.MD5(pwd);
            model.realname = txtrealname.Text.Trim();
            // The personal phone stays empty, and login later copies it into the agent record.
            model.tel = string.Empty;
            model.username = username;
            // Type 2 makes login.aspx create the default agent record on this user's first login.
            model.usertype = 2;
            model.visittimes = 1;

            MemberFactory.AddMember(model);

            // No login happens here; the alert sends the browser to the login page.
            ClientScript.RegisterStartupScript(this.GetType(), "RegisterTips", "<script language=\"javascript\">alert('注册成功，点击确定转到登陆页！');window.location='login.aspx';</script>");
        }
    }
}
