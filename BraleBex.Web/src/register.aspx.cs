/*
 * Registration page whose code-behind declares only the header and footer controls. Page_Load does
 * no work.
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

namespace BraleBex.Web
{
    public class register : System.Web.UI.Page
    {
        protected siteheader siteheader1;
        protected sitefooter sitefooter1;

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
