/*
 * Admin form that adds or edits a member account. The action query value sets the mode and uid
 * sets the target. On the first edit view it fills the fields and locks the username. On save,
 * edit reloads the member and updates the email, the checked flag and, when one is given, the
 * password. Add refuses a username that already exists and otherwise creates a new member. Both
 * paths redirect to userlist.aspx after saving.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraleBex.Core.Common;
using BraleBex.Core.Model;
using BraleBex.Core.Business;
using BraleBex.Core.Factory;

namespace BraleBex.Web.backend
{
    public class useredit : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.TextBox txtusername;
        protected System.Web.UI.WebControls.TextBox txtpassword;
        protected System.Web.UI.WebControls.TextBox txtemail;
        protected System.Web.UI.WebControls.CheckBox chkIsChecked;
        protected System.Web.UI.WebControls.Button btnSave;

        protected void Page_Load(object sender, EventArgs e)
        {
            Security.CheckAdministerAndRedirect();
            if (!Page.IsPostBack)
            {
                if (Action == "edit")
                {
                    int uid = HYRequest.GetQueryInt("uid", 0);
                    Member m = MemberFactory.GetMemberByUid(uid);
                    // Redirect(string) ends the request, so a missing member never reaches the
                    // field assignments below.
                    if (m == null) Response.Redirect("userlist.aspx");
                    txtusername.Text = m.username;
                    txtusername.Enabled = false;
                    txtemail.Text = m.email;
                    chkIsChecked.Checked = m.ischecked;
                }
            }

        }


        private string Action
        {
            // Read from the query string on every access, so Page_Load and the save handler both
            // follow the mode in the URL.
            get { return HYRequest.GetQueryString("action"); }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            if (Action == "edit")
            {
                int uid = HYRequest.GetQueryInt("uid", 0);
                Member model = MemberFactory.GetMemberByUid(uid);
                if (model != null)
                {
                    string pwd = txtpassword.Text.Trim();
                    // A blank password box keeps the stored password. A non-empty one is replaced
                    // by its Utils.MD5 value.
                    if (!string.IsNullOrEmpty(pwd))
                    {
                        model.password = Utils.MD5(pwd);
                    }
                    model.email = txtemail.Text.Trim();
                    model.ischecked = chkIsChecked.Checked;
                    MemberFactory.UpdateMember(model);
                    Response.Redirect("userlist.aspx");
                }
            }
            else if (Action == "add")
            {
                Member model = null;
                string username = txtusername.Text.Trim();
                // On a duplicate username, an alert script sends the browser back to a fresh add
                // form and nothing is saved.
                model = MemberFactory.GetMemberByUsername(username);
                if (model != null)
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "AddEditTips", "<script language=\"javascript\">alert('已存在相同的帐号！');window.location='useredit.aspx?action=add';</script>");
                    return;
                }
                else
                {
                    model = new Member();
                    model.username = txtusername.Text.Trim();
                    // Accounts created here always get usertype 9, which member/default displays
                    // as 管理员.
                    model.usertype = 9;
                    model.password = Utils.MD5(txtpassword.Text.Trim());
                    model.email = txtemail.Text.Trim();
                    model.ischecked = chkIsChecked.Checked;
                    MemberFactory.AddMember(model);
                    Response.Redirect("userlist.aspx");
                }
            }
        }
    }
}
