/*
 * Page showing one new-house listing. On first load it reads hid from the request, loads that
 * house and exposes it through NewHouseInfo for the markup. If no house is found, the visitor is
 * redirected to the site root.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraleBex.Core.Model;
using BraleBex.Core.Factory;
using BraleBex.Core.Common;

namespace BraleBex.Web.newhouse
{
    public partial class news : System.Web.UI.Page
    {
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
                int hid = HYRequest.GetInt("hid", 0);

                NewHouse nh = NewHouseFactory.GetNewHouseByHid(hid);
                if (nh == null) Response.Redirect("/");

                NewHouseInfo = nh;
            }
        }
    }
}
