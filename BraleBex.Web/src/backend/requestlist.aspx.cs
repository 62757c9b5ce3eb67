/*
 * Admin back-end page that lists request records in a data grid with a pager, ten per page, and
 * lets the administrator delete single rows. Page_Load checks admin rights on every request, then
 * binds data only on the first GET. Paging and deleting both rebind by calling LoadListData again.
 * LoadListData reads the page to fetch from the pager control, so the pager's index must be set
 * before each call.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraleBex.Core.Factory;
using BraleBex.Core.Business;
using Wuqi.Webdiyer;

namespace BraleBex.Web.backend
{
    public partial class requestlist : System.Web.UI.Page
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Runs before the postback test so that paging and delete postbacks are guarded too.
            Security.CheckAdministerAndRedirect();
            if (!Page.IsPostBack)
            {
                LoadListData();
            }
        }

        private void LoadListData()
        {            
            int pageSize = 10;
            int pageIndex = pager.CurrentPageIndex;
            int recordCount = 0;
            // The blank filter fetches records of every type and owner. recordCount is filled by
            // reference with the total across all pages, not just this page.
            dgRequestList.DataSource = RequestHouseFactory.GetListByPaging(" ", pageIndex, pageSize, ref recordCount);
            dgRequestList.DataBind();
            // RecordCount and PageSize must be set before PageCount is read below; for example, 23
            // records at 10 per page gives 3 pages.
            pager.RecordCount = recordCount;
            pager.PageSize = pageSize;
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 每页：<font color='blue'><b>" + pageSize.ToString() + "</b></font>";
            pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
        }

        protected void dgRequestList_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            // The command is told apart by its CommandArgument, not its CommandName.
            if (e.CommandArgument.ToString() == "DeleteInfo")
            {
                // DataKeys is indexed by the row's position on the current page and yields that
                // row's key value.
                int hid = System.Convert.ToInt32(dgRequestList.DataKeys[e.Item.ItemIndex]);
                RequestHouseFactory.DeleteById(hid);
                // Rebinds so the deleted row disappears; the current page index is kept.
                LoadListData();
            }
        }

        protected void dgRequestList_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            // ItemCreated also fires for header and footer rows, so only data rows get the colours
            // and the delete confirmation.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                e.Item.Attributes.Add("bgcolor", "#ffffff");
                e.Item.Attributes.Add("onmouseover", "this.bgColor='#EBFFDC';");
                e.Item.Attributes.Add("onmouseout", "this.bgColor='#ffffff';");

                (((LinkButton)e.Item.FindControl("lnkDelete"))).Attributes.Add("onclick", "javascript:return confirm('提示:删除信息后不可恢复．\\r\\n确定删除？');");
            }
        }

        protected void pager_PageChanged(Object src, PageChangedEventArgs e)
        {
            // The index is stored first because LoadListData reads it from the pager.
            pager.CurrentPageIndex = e.NewPageIndex;
            LoadListData();
        }        
    }
}
