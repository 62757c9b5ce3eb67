/*
 * Page whose code-behind does nothing; its content comes entirely from the markup.
 */
using System;

namespace BraleBex.Web
{
    public partial class news : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
