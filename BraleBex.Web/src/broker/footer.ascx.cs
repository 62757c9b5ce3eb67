/*
 * Shared footer control for broker shop pages; it exposes the request's "uid" query value to its
 * markup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraleBex.Core.Common;

namespace BraleBex.Web.broker
{
    /// <summary>
    /// 经纪人店铺前台公共底部
    /// </summary>
    public partial class footer : System.Web.UI.UserControl
    {
        /// <summary>
        /// 加载页面时执行. 
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 经纪人所属中介的UID
        /// </summary>
        public int Uid
        {
            // Read from the query string on each access; 0 is the fallback passed for a missing
            // uid.
            get { return HYRequest.GetQueryInt("uid", 0); }
        }
    }
}
