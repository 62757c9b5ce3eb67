/*
 * Ends the current user's session through Security.Logout on a normal request, then sends the
 * browser to the site root.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraleBex.Core.Business;

namespace BraleBex.Web
{
    public class logout : System.Web.UI.Page
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                // Logout has to come first, because Redirect ends the response.
                Security.Logout();
                Response.Redirect("/");
            }
        }
    }
}
