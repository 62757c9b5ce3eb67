/*
 * Shows a one-line message after a member action, picked by the "t" query value that the calling
 * page puts in its redirect. Visitors who are not logged in are sent to the login page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraleBex.Core.Business;
using BraleBex.Core.Factory;
using BraleBex.Core.Model;
using BraleBex.Core.Common;

namespace BraleBex.Web.member
{
    /// <summary>
    /// 用户后台操作结果页
    /// </summary>
    public partial class opresult : System.Web.UI.Page
    {
        /// <summary>
        /// 加载页面时执行. 
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            LoginMember loginMember = Security.Check();
            if (loginMember == null)
            {
                Response.Redirect("/login.aspx");
            }
            if (!Page.IsPostBack)
            {
                string opType = HYRequest.GetQueryString("t");
                // The value is lowercased first, so "Agent" and "agent" pick the same message. A
                // value with no case leaves the label as the markup defines it.
                switch (opType.ToLower())
                {
                    case "rental":
                        lblOpTips.Text = "您已成功发布出租房信息！";
                        break;
                    case "sell":
                        lblOpTips.Text = "您已成功发布二手房信息！";
                        break;
                    case "hiring":
                        lblOpTips.Text = "您已成功发布求租信息！";
                        break;
                    case "buy":
                        lblOpTips.Text = "您已成功发布求购信息！";
                        break;
                    case "editrental":
                        lblOpTips.Text = "您已成功修改出租房信息！";
                        break;
                    case "editsell":
                        lblOpTips.Text = "您已成功修改二手房信息！";
                        break;
                    case "edithiring":
                        lblOpTips.Text = "您已成功修改求租信息！";
                        break;
                    case "editbuy":
                        lblOpTips.Text = "您已成功修改求购信息！";
                        break;
                    case "profile":
                        lblOpTips.Text = "您已成功修改个人资料！";
                        break;
                    case "password":
                        lblOpTips.Text = "您已成功修改个人密码！";
                        break;
                    case "agent":
                        lblOpTips.Text = "您已经成功修改经纪人店铺信息！";
                        break;
                    case "broker":
                        lblOpTips.Text = "您已经成功修改中介店铺信息！";
                        break;
                    // These last two cases are not success messages but monthly posting-limit
                    // notices; the limits appear only in the message text.
                    case "housecountforperson":
                        lblOpTips.Text = "您是个人用户，每月最多只可发布10条房源信息！";
                        break;
                    case "housecountforagent":
                        lblOpTips.Text = "您是经纪人用户，每月最多只可发布150条房源信息！";
                        break;
                }
            }
        }
    }
}
