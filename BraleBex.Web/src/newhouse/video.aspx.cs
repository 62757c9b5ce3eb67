/*
 * Loads a new-house record by the "hid" request value on the first GET and exposes it through
 * NewHouseInfo. If no record matches, the visitor is redirected to the site root.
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
    public class video : System.Web.UI.Page
    {
        protected siteheader siteheader1;
        protected sitefooter sitefooter1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // GetInt falls back to 0 when hid is absent.
                int hid = HYRequest.GetInt("hid", 0);
                NewHouse newhouse = NewHouseFactory.GetNewHouseByHid(hid);
                // The redirect ends the response, so NewHouseInfo is only set to a found record.
                if (newhouse == null)
                    Response.Redirect("/");

                NewHouseInfo = newhouse;
            }

        }

        /// <summary>
        /// Holds a value only during a first GET; it is not kept across requests, so it stays null
        /// on postbacks.
        /// </summary>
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
