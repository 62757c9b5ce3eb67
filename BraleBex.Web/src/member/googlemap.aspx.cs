/*
 * Page whose code only requires a login. A visitor without one is redirected to /login.aspx, and
 * nothing else happens on load.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraleBex.Core;
using BraleBex.Core.Business;
using BraleBex.Core.Common;
using BraleBex.Core.Factory;
using BraleBex.Core.Model;

namespace BraleBex.Web.member
{
    public class googlemap : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            LoginMember loginModel = Security.Check();
            if (loginModel == null)
            {
                Response.Redirect("/login.aspx");
            }
        }
    }
}
