/*
 * Shows one new-house record chosen by the hid request value. On first load it fetches the record
 * and sends the visitor to the site root if none exists. It then prefixes the name with 河源 unless
 * the name already contains it, exposes the record through NewHouseInfo and bumps the view count.
 * On postbacks NewHouseInfo stays null.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraleBex.Core.Common;
using BraleBex.Core.Factory;
using BraleBex.Core.Model;

namespace BraleBex.Web.newhouse
{
    public partial class view : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                int hid = HYRequest.GetInt("hid", 0);
                NewHouse newHouseInfo = BraleBex.Core.Factory.NewHouseFactory.GetNewHouseByHid(hid);

                if (newHouseInfo == null)
                    Response.Redirect("/");

                // The prefix changes only this in-memory copy; nothing here saves it back.
                if (newHouseInfo.housename.IndexOf("河源") < 0)
                {
                    newHouseInfo.housename = "河源" + newHouseInfo.housename;
                }
                NewHouseInfo = newHouseInfo;

                //更新浏览次数
                BraleBex.Core.Factory.NewHouseFactory.UpdateView(hid);
            }
        }

        public NewHouse NewHouseInfo
        {
            get
            {
                return _NewHouseInfo;
            }
            set
            {
                _NewHouseInfo = value;
            }
        }
        private NewHouse _NewHouseInfo = null;
    }
}
