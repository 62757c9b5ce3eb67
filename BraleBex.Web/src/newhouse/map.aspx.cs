/*
 * Loads one new-house development by the hid request value and exposes it through NewHouseInfo; an
 * hid that matches no development sends the visitor to the site root.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraleBex.Core.Factory;
using BraleBex.Core.Common;
using BraleBex.Core.Model;
using BraleBex.Core.Business;

namespace BraleBex.Web.newhouse
{
    public class map : Page
    {
        protected siteheader siteheader1;
        protected sitefooter sitefooter1;

        private NewHouse _NewHouseInfo = null;               // 楼盘详细数据

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                int hid = HYRequest.GetInt("hid", 0);

                NewHouse detail = NewHouseFactory.GetNewHouseByHid(hid);
                // Redirect ends the response here, so NewHouseInfo is never assigned null on a
                // first load.
                if (detail == null)
                    Response.Redirect("/");

                NewHouseInfo = detail;
            }
        }

        public NewHouse NewHouseInfo
        {
            get { return _NewHouseInfo; }
            set { _NewHouseInfo = value; }
        }
    }
}
