/*
 * Loads the broker named by the "uid" query value on the first GET of its page and exposes it
 * through BrokerInfo. It redirects to the home site when the uid is missing or no broker is found.
 * The session remembers the last viewed uid so that reloading the same broker does not raise the
 * view count again.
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

namespace BraleBex.Web.broker
{
    public class header : System.Web.UI.UserControl
    {
        public Broker BrokerInfo
        {
            get 
            {
                return _brokerInfo;
            }

            set 
            {
                _brokerInfo = value;
            }
        }

        private Broker _brokerInfo = null;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                //获取UID
                int uid = HYRequest.GetQueryInt("uid", 0);
                // GetQueryInt falls back to 0 when uid is absent, so 0 means no broker was
                // requested.
                if (uid == 0)
                {
                    //跳转首页
                    Response.Redirect("http://www.homesite.example");
                    Response.End();
                    return;
                }

                //session中代理的编号不相等时，才更新点击数
                if (Session["broker_views_uid"] == null || (Session["broker_views_uid"]!=null && (int)Session["broker_views_uid"]!=uid))
                {
                    // Counts a view only when the uid differs from the last one stored in the
                    // session. Viewing brokers 5, 5, 7, 5 in turn counts 5, 7 and 5 again: three
                    // views.
                    BrokerFactory.UpdateViews(uid);
                }

                //session中保存编号．
                Session["broker_views_uid"] = uid;

                //加载数据
                BrokerInfo = BrokerFactory.GetBrokerByUid(uid);
                // Redirect and End stop the response, so BrokerInfo is never used while null.
                if (BrokerInfo == null)
                {
                    Response.Redirect("http://www.homesite.example");
                    Response.End();
                }
            }
        }
    }
}
