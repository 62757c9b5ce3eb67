/*
 * Administrator page that lists agents ten per page in a data grid, ordered by creation date.
 * Page_Load checks admin rights and binds the first page only on the initial request. After that,
 * the pager and the grid's row commands each change the page index or the data and then rebind
 * through LoadListData. A row command either deletes an agent or flips its authenticated flag, and
 * both find the agent through the grid's DataKeys for the clicked row.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BraleBex.Core.Factory;
using BraleBex.Core.Model;
using BraleBex.Core.Common;
using Wuqi.Webdiyer;
using BraleBex.Core.Business;

namespace BraleBex.Web.backend
{
    public partial class agentlist : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, before any data is bound or any grid
            // command is handled.
            Security.CheckAdministerAndRedirect();


            if (!this.Page.IsPostBack)
            {
                LoadListData();
            }

        }

        /// <summary>
        /// 加载信息
        /// </summary>
        private void LoadListData()
        {
            //每页条数
            int pageSize = 10;
            //页码
            int page = this.pager.CurrentPageIndex;

            // Filled by the paging call with the total number of matching records across all
            // pages, which the pager uses as its record count.
            int total = 0;

            // The where-clause argument is a single space, so no filter is applied; rows are
            // ordered by datecreated.
            this.dgAgentList.DataSource = AgentFactory.GetListByPaging(" ", "datecreated", page, pageSize, ref total);
            this.dgAgentList.DataBind();

            //翻页控件
            this.pager.RecordCount = total;
            this.pager.PageSize = pageSize;
            // PageCount is derived from RecordCount and PageSize, so both must be set before this
            // text is built; for example, 23 records at 10 per page gives 3 pages.
            this.pager.CustomInfoText = "记录总数：<font color='blue'><b>" + this.pager.RecordCount + "</b></font>";
            this.pager.CustomInfoText += " 总页数：<font color='blue'><b>" + this.pager.PageCount + "</b></font>";
            this.pager.CustomInfoText += " 每页：<font color='blue'><b>" + pageSize + "</b></font>";
            this.pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex + "</b></font>";
        }


        protected void dgAgentList_ItemCommand(object source, DataGridCommandEventArgs e)
        {

            // Dispatch is on CommandArgument rather than CommandName, so the markup's buttons must
            // carry these strings as their arguments.
            if (e.CommandArgument.ToString() == "DeleteInfo")
            {

                int uid = Convert.ToInt32(dgAgentList.DataKeys[e.Item.ItemIndex]);

                AgentFactory.DeleteAgent(uid);

                LoadListData();
            }
            else if (e.CommandArgument.ToString() == "AuthenticatedInfo")
            {
                int uid = Convert.ToInt32(dgAgentList.DataKeys[e.Item.ItemIndex]);

                Agent agentInfo = AgentFactory.GetAgentByUid(uid);

                // Toggles rather than sets, so each click reverses the current authentication
                // state.
                agentInfo.isauthenticated = !agentInfo.isauthenticated;
                AgentFactory.UpdateAgent(agentInfo);

                LoadListData();
            }
        }

        protected void dgAgentList_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            // Header, footer and separator rows are skipped; only data rows get the hover colours
            // and the delete confirmation.
            if (e.Item.ItemType == ListItemType.Item | e.Item.ItemType == ListItemType.AlternatingItem)
            {
                e.Item.Attributes.Add("bgcolor", "#ffffff");
                e.Item.Attributes.Add("onmouseover", "this.bgColor='#EBFFDC';");
                e.Item.Attributes.Add("onmouseout", "this.bgColor='#ffffff';");

                LinkButton lb = (LinkButton)e.Item.FindControl("lnkDelete");
                // If the user cancels the confirm dialog, it returns false and stops the postback,
                // so the delete command never reaches dgAgentList_ItemCommand.
                lb.Attributes.Add("onclick", "javascript:return confirm('提示:删除信息后不可恢复．\\r\\n确定删除？');");
            }
        }


        protected void pager_PageChanged(object src, PageChangedEventArgs e)
        {
            // The new index must be stored before LoadListData runs, because that method reads
            // CurrentPageIndex to choose the page.
            pager.CurrentPageIndex = e.NewPageIndex;
            LoadListData();
        }
    }
}
