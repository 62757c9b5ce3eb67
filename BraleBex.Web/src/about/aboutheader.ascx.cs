/*
 * User control code-behind with an empty Page_Load, adding no server-side logic to its markup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace BraleBex.Web.about
{
    public partial class aboutheader : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
