/*
 * Shows a broker's page for the uid in the query string. On first request the broker is loaded
 * into BrokerInfo, and GetHouseList returns that broker's recommended listings by source type. A
 * uid that reads as 0 redirects away before anything is loaded.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BraleBex.Core;
using BraleBex.Core.Common;
using BraleBex.Core.Factory;
using BraleBex.Core.Model;

namespace BraleBex.Web.broker
{
    public class _default : System.Web.UI.Page
    {
        protected header header1;
        protected left left1;
        protected footer footer1;

        /// <summary>
        /// Stays null on postbacks, since it is set only inside the first-load branch.
        /// </summary>
        private Broker _brokerInfo = null;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                int uid = HYRequest.GetQueryInt("uid", 0);
                if (uid == 0)
                {
                    Response.Redirect("http://www.property-portal.example");
                    Response.End();
                }
                else
                    BrokerInfo = BrokerFactory.GetBrokerByUid(uid);
            }
        }

        public Broker BrokerInfo
        {
            get { return _brokerInfo; }
            set { _brokerInfo = value; }
        }

        /// <summary>
        /// Reads uid from the query string again rather than from BrokerInfo, and returns at most
        /// 50 rows from the first page. Source types other than 1 and 2 give an empty list.
        /// Example: sourceType 2 with uid 7 uses " and iscommend=1 and sourcetype=2 and uid=7".
        /// </summary>
        public List<House> GetHouseList(int sourceType)
        {
            int uid = HYRequest.GetQueryInt("uid", 0);
            int recordCount = 0;
            if (sourceType == 1)
            {
                return HouseFactory.GetListByPaging(" and iscommend=1 and sourcetype=1 and uid=" + uid, 1, 50, ref recordCount);
            }
            else if (sourceType == 2)
            {
                return HouseFactory.GetListByPaging(" and iscommend=1 and sourcetype=2 and uid=" + uid, 1, 50, ref recordCount);
            }
            else return new List<House>();
        }
    }

   
}
