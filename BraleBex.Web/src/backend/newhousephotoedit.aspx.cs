/*
 * Admin form for uploading a house photo with a photo type and a description. Its save handler
 * branches on the action query value.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraleBex.Core.Business;
using BraleBex.Core.Common;

namespace BraleBex.Web.backend
{
    public class newhousephotoedit : System.Web.UI.Page
    {
        protected HtmlForm Form1;
        protected FileUpload fuhousephoto;
        protected RadioButtonList rblphototype;
        protected TextBox txtphotodesc;
        protected Button btnSave;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Page_Load runs before any event handler, so the save click also goes through this
            // administrator check.
            Security.CheckAdministerAndRedirect();
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            string action = HYRequest.GetQueryString("action");
            if (action == "add")
            {

            }
        }
    }
}
