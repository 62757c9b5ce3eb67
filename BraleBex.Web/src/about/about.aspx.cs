/*
 * Code-behind for a static about page. It only declares the header, navigation and footer controls
 * placed in the markup, and Page_Load does nothing, so all content comes from the markup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace BraleBex.Web.about
{
    public class about : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected aboutheader aboutheader1;
        protected aboutnav aboutnav1;
        protected sitefooter sitefooter1;

        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
