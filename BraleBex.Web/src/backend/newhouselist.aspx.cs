/*
 * Pages through new-house listings for administrators, 10 rows at a time, with an optional name
 * search, a delete command and a toggle for the recommended flag. LoadListData builds the filter
 * from the search box, asks NewHouseFactory for the current page and the total count, then feeds
 * the total to the pager. Every handler changes state first and calls LoadListData afterwards, so
 * the grid and pager show the result.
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
using Wuqi.Webdiyer;

namespace BraleBex.Web.backend
{
    public partial class newhouselist : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Security.CheckAdministerAndRedirect();

            if (!this.Page.IsPostBack)
            {
                LoadListData();
            }
        }

        /// <summary>
        /// 加载列表数据
        /// </summary>
        private void LoadListData()
        {
            int pageSize = 10;
            int pageIndex = this.pager.CurrentPageIndex;
            int recordCount = 0;
            string condition = " ";
            string orderBy = string.Empty;
            string keyword = this.txtSearchKeyword.Text.Trim();

            if (!string.IsNullOrEmpty(keyword))
            {
                // Single quotes are doubled before the keyword goes into the like pattern, so
                // O'Neil gives " and housename like '%O''Neil%' ".
                condition = string.Format(" and housename like '%{0}%' ", keyword.Replace("'", "''"));
            }
            
            dgNewHouseList.DataSource = NewHouseFactory.GetListByPaging(condition, orderBy, pageIndex, pageSize, ref recordCount);
            dgNewHouseList.DataBind();

            // RecordCount and PageSize are both set before PageCount is read for the info text,
            // since the page count depends on them.
            this.pager.RecordCount = recordCount;
            this.pager.PageSize = pageSize;
            this.pager.CustomInfoText = "记录总数：<font color='blue'><b>" + this.pager.RecordCount.ToString() + "</b></font>"
                                          + " 总页数：<font color='blue'><b>" + this.pager.PageCount.ToString() + "</b></font>"
                                          + " 每页：<font color='blue'><b>" + pageSize.ToString() + "</b></font>"
                                          + " 当前页：<font color='red'><b>" + this.pager.CurrentPageIndex.ToString() + "</b></font>";
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // A new search restarts at page 1, so the old page index can't point past the end of a
            // shorter result.
            pager.CurrentPageIndex = 1;
            LoadListData();
        }

        protected void dgNewHouseList_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            if (e.CommandArgument.ToString() == "DeleteInfo")
            {
                // The record id comes from the grid's DataKeys at the clicked row's index.
                int hid = Convert.ToInt32(dgNewHouseList.DataKeys[e.Item.ItemIndex]);
                NewHouseFactory.DeleteNewHouse(hid);
                LoadListData();
            }
            else if (e.CommandArgument.ToString() == "CheckInfo")
            {
                int hid = Convert.ToInt32(dgNewHouseList.DataKeys[e.Item.ItemIndex]);

                NewHouse houseInfo = BraleBex.Core.Factory.NewHouseFactory.GetNewHouseByHid(hid);
                // Recommendation is a toggle: each CheckInfo click flips the stored flag, and the
                // rebind below relabels the link.
                houseInfo.iscommended = !houseInfo.iscommended;
                BraleBex.Core.Factory.NewHouseFactory.UpdateNewHouse(houseInfo);

                LoadListData();
            }
        }

        protected void dgNewHouseList_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                // DataItem is set only while the grid is being data-bound; when rows are rebuilt
                // from view state on a postback it is null, hence the check before setting the
                // link text.
                NewHouse item = e.Item.DataItem as NewHouse;
                
                e.Item.Attributes.Add("bgcolor", "#ffffff");
                e.Item.Attributes.Add("onmouseover", "this.bgColor='#EBFFDC';");
                e.Item.Attributes.Add("onmouseout", "this.bgColor='#ffffff';");
                LinkButton lbtnDelete = e.Item.FindControl("lnkDelete") as LinkButton;
                lbtnDelete.Attributes.Add("onclick", "javascript:return confirm('提示:删除信息后不可恢复．\\r\\n确定删除？');");

                if (item != null)
                {
                    LinkButton lnkCheck = e.Item.FindControl("lnkCheck") as LinkButton;
                    lnkCheck.Text = item.iscommended ? "取消推荐" : "推荐";
                }
            }
        }
        
        //翻页控件，当页索引发生变化时，显示的页码也要变化 
        protected void pager_PageChanged(object src, PageChangedEventArgs e)
        {
            pager.CurrentPageIndex = e.NewPageIndex;            
            LoadListData(); //重绑显示的页码 
        }
    }
}
