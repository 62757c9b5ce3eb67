/*
 * Site footer control whose BackendLinkStr adds a link to the admin panel only when Security.Check
 * finds a signed-in member who is an administrator; everyone else gets an empty string.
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
    public partial class sitefooter : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {

            }
        }

        public string BackendLinkStr
        {
            get
            {
                LoginMember member = Security.Check();
                // Evaluated on each read, so the link follows the current login.
                if (member != null && member.IsAdministrator)
                {
                    return "| <a href='/backend/admincp.aspx'>进入后台</a>";
                }
                else return string.Empty;
            }
        }

    }
}
