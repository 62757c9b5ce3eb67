/*
 * Real-estate tools page that shows one of five calculator panels, chosen by the "t" query value,
 * and sets a matching title for the markup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraleBex.Core.Common;

namespace BraleBex.Web.tools
{
    /// <summary>
    /// 房产工具页
    /// </summary>
    public partial class _default : System.Web.UI.Page
    {
        /// <summary>
        /// Default title used when t matches no case.
        /// </summary>
        private string _toolTitle = "贷款计算器";
        public string ToolTitle { get { return _toolTitle; } set { _toolTitle = value; } }

        /// <summary>
        /// 加载页面时执行. 
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                string t = HYRequest.GetQueryString("t"); //t=dk(贷款计算器)  gfnlpg（购房能力评估） grzfgjjdk（个人住房公积金贷款计算器） sf（税费） tqhk（提前还款计算器）
                // The match is exact and case-sensitive. A missing or unknown t hits default,
                // which changes nothing, so panel visibility stays as the markup sets it and the
                // title keeps its default.
                switch (t)
                {
                    case "dk":
                        // Each case sets all five placeholders, so exactly one panel shows
                        // whichever tool is chosen.
                        phdk.Visible = true;
                        phgfnlpg.Visible = false;
                        phgrzfgjjdk.Visible = false;
                        phsf.Visible = false;
                        phtqhk.Visible = false;
                        ToolTitle = "贷款计算器";
                        break;
                    case "gfnlpg":
                        phdk.Visible = false;
                        phgfnlpg.Visible = true;
                        phgrzfgjjdk.Visible = false;
                        phsf.Visible = false;
                        phtqhk.Visible = false;
                        ToolTitle = "购房能力评估计算器";
                        break;
                    case "grzfgjjdk":
                        phdk.Visible = false;
                        phgfnlpg.Visible = false;
                        phgrzfgjjdk.Visible = true;
                        phsf.Visible = false;
                        phtqhk.Visible = false;
                        ToolTitle = "个人住房公积金贷款计算器";
                        break;
                    case "sf":
                        phdk.Visible = false;
                        phgfnlpg.Visible = false;
                        phgrzfgjjdk.Visible = false;
                        phsf.Visible = true;
                        phtqhk.Visible = false;
                        ToolTitle = "税费计算器";
                        break;
                    case "tqhk":
                        phdk.Visible = false;
                        phgfnlpg.Visible = false;
                        phgrzfgjjdk.Visible = false;
                        phsf.Visible = false;
                        phtqhk.Visible = true;
                        ToolTitle = "提前还款计算器";
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
