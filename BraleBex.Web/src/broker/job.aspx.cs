/*
 * Declares the header, left and footer controls of a broker page; its own load handler is empty,
 * so all loading happens in those controls.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraleBex.Core.Factory;
using BraleBex.Core.Model;
using BraleBex.Core.Business;
using BraleBex.Core.Common;

namespace BraleBex.Web.broker
{
    public class job : System.Web.UI.Page
    {
        protected header header1;
        protected left left1;
        protected footer footer1;

        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
