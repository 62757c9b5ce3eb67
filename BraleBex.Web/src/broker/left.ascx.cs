/*
 * User control that loads the broker named by the uid query value for a side panel, using the same
 * redirect-or-load logic as the contact page that hosts it; the control and the page each fetch
 * the broker separately.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BraleBex.Core.Factory;
using BraleBex.Core.Model;
using BraleBex.Core.Common;

namespace BraleBex.Web.broker
{
    public partial class left : System.Web.UI.UserControl
    {

        private Broker _brokerInfo = null;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                int uid = HYRequest.GetQueryInt("uid", 0);
                if (uid == 0)
                {
                    Response.Redirect("http://www.homesite.example");
                    Response.End();
                }
                else
                    BrokerInfo = BrokerFactory.GetBrokerByUid(uid);
            }
        }


        /// <summary>
        /// Null on postbacks, because it is set only on the first request and the field is not kept
        /// between requests.
        /// </summary>
        public Broker BrokerInfo
        {
            get { return _brokerInfo; }
            set { _brokerInfo = value; }
        }
    }
}
