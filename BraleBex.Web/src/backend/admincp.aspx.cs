/*
 * Admin control panel start page: on every load it first runs the administrator check, which may
 * redirect, then shows the signed-in member's username when Security.Check returns one.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraleBex.Core.Business;

namespace BraleBex.Web.backend
{
    public partial class admincp : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Security.CheckAdministerAndRedirect();

            LoginMember member = Security.Check();
            if (member != null)
                this.ltlUsername.Text = member.username;
        }
    }
}
