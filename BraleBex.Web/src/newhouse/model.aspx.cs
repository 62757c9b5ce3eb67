/*
 * New-house detail page. It loads the project named by hid and exposes it through NewHouseInfo for
 * the markup, or sends the visitor to the root when no project matches.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraleBex.Core.Model;
using BraleBex.Core.Factory;
using BraleBex.Core.Business;
using BraleBex.Core.Common;


namespace BraleBex.Web.newhouse
{
    public class model : System.Web.UI.Page
    {
        protected siteheader siteheader1;
        protected sitefooter sitefooter1;

        private NewHouse _NewHouseInfo = null;

        public NewHouse NewHouseInfo
        {
            get { return _NewHouseInfo; }
            set { _NewHouseInfo = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                // A missing hid falls back to 0, which then goes through the same not-found check.
                int hid = HYRequest.GetInt("hid", 0);
                NewHouse newHouse = NewHouseFactory.GetNewHouseByHid(hid);
                if (newHouse == null)
                    Response.Redirect("/");

                NewHouseInfo = newHouse;
            }
        }
    }
}
