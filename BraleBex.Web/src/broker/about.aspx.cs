/*
 * Public broker profile page. It reads uid from the query string, loads that broker and converts
 * the resume's UBB markup before the page renders it through BrokerInfo. A missing uid or an
 * unknown broker sends the visitor to the same home address.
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

using BraleBex.Core.Common;

namespace BraleBex.Web.broker
{
    public class about : System.Web.UI.Page
    {
        protected header header1;
        protected left left1;
        protected footer footer1;

        private Broker _brokerInfo = null;

        public Broker BrokerInfo
        {
            get { return _brokerInfo; }
            set { _brokerInfo = value; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                // 0 is the fallback value and is treated as "no broker".
                int uid = HYRequest.GetQueryInt("uid", 0);
                
                if (uid == 0)
                {
                    Response.Redirect("http://www.house-portal.example");
                    Response.End();
                }
                else
                {
                    // 获得
                    BrokerInfo = BrokerFactory.GetBrokerByUid(uid);
                    // A broker lookup that finds nothing leads to the same redirect as a missing
                    // uid.
                    if (BrokerInfo == null)
                    {
                        Response.Redirect("http://www.house-portal.example");
                        Response.End();
                    }
                    // Only this page's in-memory copy of the resume is replaced. Nothing here
                    // saves it back.
                    BrokerInfo.resume = UBBHelper.UBBToHTMLAndRemoveUBB(BrokerInfo.resume);
                }
            }
        }
    }
}
