/*
 * Detail page for a request listing (wanted to buy or rent), named by "hid". On first load it
 * fetches the request, turns its UBB detail into HTML, and exposes it and its owner member through
 * properties for the markup. A missing or unknown hid closes the window.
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

namespace BraleBex.Web
{
    /// <summary>
    /// 求购求租详细页面页
    /// </summary>
    public partial class requestview : System.Web.UI.Page
    {
        /// <summary>
        /// 加载页面时执行. 
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                int hid = HYRequest.GetQueryInt("hid", 0);
                // Any hid of 0 or below, including a missing one, skips the lookup and only closes
                // the window.
                if (hid > 0)
                {
                    RequestHouse reqInfo = RequestHouseFactory.GetRequestHouseById(hid);
                    if (reqInfo != null)
                    {
                        // The detail is converted before the record is stored in HouseInfo, so the
                        // markup reads the converted text.
                        reqInfo.detail = UBBHelper.UBBToHTMLAndRemoveUBB(reqInfo.detail);
                        HouseInfo = reqInfo;
                        MemberInfo = MemberFactory.GetMemberByUid(reqInfo.uid);
                    }
                    else
                    {
                        Page.ClientScript.RegisterStartupScript(this.GetType(), "AddEditTips", "<script language=\"javascript\">alert('此房源信息不存在，可能被删除了！');window.close();</script>");
                    }
                }
                else
                {
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "AddEditTips", "<script language=\"javascript\">window.close();</script>");
                }
            }
        }

        /// <summary>
        /// HouseInfo and MemberInfo stay null unless a request was found, so markup that reads them
        /// must allow for null.
        /// </summary>
        private RequestHouse _HouseInfo = null;
        public RequestHouse HouseInfo
        {
            get { return _HouseInfo; }
            set { _HouseInfo = value; }
        }

        private Core.Model.Member _MemberInfo = null;
        public Core.Model.Member MemberInfo
        {
            get { return _MemberInfo; }
            set { _MemberInfo = value; }
        }
    }
}
