/*
 * Public contact page for the broker chosen by the uid query value. On the first request, a
 * missing or zero uid sends the visitor to an external home site. Otherwise, the broker record is
 * loaded into BrokerInfo for the markup to read.
 */
using System;
using System.Web.Security;
using BraleBex.Core.Business;
using BraleBex.Core.Model;
using BraleBex.Core.Common;
using BraleBex.Core.Factory;

namespace BraleBex.Web.broker
{
    public partial class contact : System.Web.UI.Page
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

        public Broker BrokerInfo
        {
            get { return _brokerInfo; }
            set { _brokerInfo = value; }
        }
    }
}
