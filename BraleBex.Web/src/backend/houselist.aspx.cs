/*
 * Shows a paged admin list of houses with single and batch deletion. After the administrator
 * check, LoadListData queries one page at the pager's current index and feeds the returned total
 * back into the pager. It also rewires the client handlers for the select-all box and the batch
 * button. Paging, single delete and batch delete all change state first and then call LoadListData
 * to redraw the current page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraleBex.Core.Factory;
using BraleBex.Core.Model;
using BraleBex.Core.Business;
using Wuqi.Webdiyer;
using System.Collections.Generic;

namespace BraleBex.Web.backend
{
    public class houselist : System.Web.UI.Page 
    {
        protected HtmlForm Form1;
        protected DataGrid dgHouseList;
        protected AspNetPager pager;
        protected CheckBox chkSelectAll;
        protected Button btnBatchDelete;

        protected void Page_Load(object sender, EventArgs e)
        {
            Security.CheckAdministerAndRedirect();
            if (!Page.IsPostBack)
            {
                LoadListData();
            }
        }

        private void LoadListData()
        {
            // Fixed at 10 rows; the same value goes to the query and to the pager so both agree on
            // page boundaries.
            int pageSize = 10;
            int currentIndex = pager.CurrentPageIndex;
            int recordCount = 0;
            // The query takes the pager's current index and fills recordCount by ref with the
            // total number of matching houses, not just the rows on this page.
            dgHouseList.DataSource = HouseFactory.GetListByPaging(" ", currentIndex, pageSize, ref recordCount);
            dgHouseList.DataBind();

            // RecordCount and PageSize are set after the query because the total is only known
            // then, and PageCount derives from them: 25 records at 10 per page give 3 pages.
            pager.RecordCount = recordCount;
            pager.PageSize = pageSize;
            // The info text is rebuilt on every load: this line assigns it and the following lines
            // append to it.
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 每页：<font color='blue'><b>" + pageSize.ToString() + "</b></font>";
            pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";

            //属性赋值
            chkSelectAll.Attributes.Add("onclick", "javascript:SelectAll(this);");
            // When the onclick handler returns false, the browser does not post the batch button.
            btnBatchDelete.Attributes.Add("onclick", "return CheckDeleteHandle(this);");
            // Unticks select-all after every rebind so it does not stay checked over freshly
            // loaded rows.
            chkSelectAll.Checked = false;
        }

        protected void dgHouseList_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                e.Item.Attributes.Add("bgcolor", "#ffffff");
                e.Item.Attributes.Add("onmouseover", "this.bgColor='#EBFFDC';");
                e.Item.Attributes.Add("onmouseout", "this.bgColor='#ffffff';");

                ((LinkButton)e.Item.FindControl("lnkDelete")).Attributes.Add("onclick", "javascript:return confirm('提示:删除信息后不可恢复．\\r\\n确定删除？');");
            }
        }

        //Command事件
        protected void dgHouseList_ItemCommand(object source, DataGridCommandEventArgs e) 
        {
            //删除
            if (e.CommandArgument.ToString() == "DeleteInfo")
            {
                // Deletes through HouseBLL instead of a factory, then redraws the same page.
                int id = Convert.ToInt32(dgHouseList.DataKeys[e.Item.ItemIndex]);
                HouseBLL.DeleteHouse(id);
                LoadListData();
            }
        }
        

        /// <summary>
        /// 页码改变
        /// </summary>
        protected void pager_PageChanged(object src, PageChangedEventArgs e)
        {
            // The new index must be stored first, because LoadListData reads CurrentPageIndex to
            // choose the page to query.
            pager.CurrentPageIndex = e.NewPageIndex;
            LoadListData();
        }

        /// <summary>
        /// 批量删除
        /// </summary>
        protected void btnBatchDelete_Click(object sender, EventArgs e)
        { 
            // Ids are collected first and deleted afterwards, so the grid rows and DataKeys stay
            // intact while they are read.
            List<int> hids = new List<int>();
             
            DataGridItemCollection items = dgHouseList.Items;

            CheckBox chkIsSelect = null;
            foreach (DataGridItem item in items)
            {
                // Rows without a chkIsSelect box yield null and are skipped.
                chkIsSelect = item.FindControl("chkIsSelect") as CheckBox;
                if (chkIsSelect != null)
                    if (chkIsSelect.Checked)
                    {
                        // Uses the same row-position lookup into DataKeys as the single delete.
                        hids.Add(Convert.ToInt32(dgHouseList.DataKeys[item.ItemIndex]));
                    }
            }

            foreach (int hid in hids)
            {
                HouseBLL.DeleteHouse(hid);
            }

            // With no ticked rows the id list is empty, nothing is deleted, and the page is simply
            // redrawn.
            LoadListData();
        }

    }
}
