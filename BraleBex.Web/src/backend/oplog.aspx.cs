/*
 * Administrator-only page whose code does nothing but enforce the administrator check on every
 * request.
 */
using System;
using BraleBex.Core.Business;

namespace BraleBex.Web.backend
{
    public partial class oplog : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            Security.CheckAdministerAndRedirect();
        }

    }
}
