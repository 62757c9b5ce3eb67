/*
 * Page whose code does only the administrator check on every request, postbacks included; it
 * declares no controls or handlers.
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
using BraleBex.Core.Business;

namespace BraleBex.Web.backend
{
    public class setting : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Security.CheckAdministerAndRedirect();
        }
    }
}
