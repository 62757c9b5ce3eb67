/*
 * Public list of new-house developments, eight per page, ordered by hid and excluding those with
 * sellstatus 4. The page number comes from the p query value, and Utils.BuildPager renders the
 * pager links from the total and the ?p={0} pattern.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraleBex.Core.Business;
using BraleBex.Core.Model;
using BraleBex.Core.Common;
using BraleBex.Core.Factory;

namespace BraleBex.Web.newhouse
{
    public partial class _default : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            if (!this.Page.IsPostBack)
            {
                LoadListData();
            }
        }

        //加载列表数据
        private void LoadListData()
        {
            //每页条数
            int pageSize = 8;
            //页码
            int page = HYRequest.GetQueryInt("p", 1);

            int total = 0;
            // total receives the count of matching developments, which the pager below depends on,
            // so binding must come first.
            this.rptList.DataSource = NewHouseFactory.GetListByPaging(" and sellstatus<>4", "hid", page, pageSize, ref total);
            this.rptList.DataBind();

            //分页文件名
            string pageUrl = "?p={0}" ;
            // Page defaults to 1 when p is missing or not a number.
            this.ltlPager.Text = Utils.BuildPager(total, pageSize, page, pageUrl);
        }
    }
}
