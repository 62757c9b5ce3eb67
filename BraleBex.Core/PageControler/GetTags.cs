/*
 * A page that, during Init, reads the title query value, fetches its tags joined by spaces, and
 * writes them HTML-encoded to the response. Errors from the tag lookup propagate out of OnInit.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraleBex.Core.Common;

namespace BraleBex.Core.PageControler
{
    public class GetTags : System.Web.UI.Page
    {
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            string title = HYRequest.GetQueryString("title");
            Response.Write(HttpUtility.HtmlEncode(DiscuzTagHelper.GetTags(title, " ")));
        }
    }
}
