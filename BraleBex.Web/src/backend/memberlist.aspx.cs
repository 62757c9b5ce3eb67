/*
 * Lists members for administrators in a paged grid, filtered by username keyword, with per-row
 * delete and approval toggle. The base filter keeps user types 1, 2 and 3 only, so type 9 accounts
 * are not listed. Each handler ends by calling LoadListData, which rebuilds the filter from the
 * keyword box and takes the page from the pager.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraleBex.Core.Common;
using BraleBex.Core.Factory;
using BraleBex.Core.Model;
using BraleBex.Core.Business;
using Wuqi.Webdiyer;

namespace BraleBex.Web.backend
{
    public class memberlist : System.Web.UI.Page
    {
        protected HtmlForm Form1;
        protected TextBox txtSearchKeyword;
        protected Button btnSearch;
        protected DataGrid dgMemberList;
        protected AspNetPager pager;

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
            int pagesize = 10, currentpage = pager.CurrentPageIndex, recordcount = 0;
            string skey = txtSearchKeyword.Text.Trim();
            // The fragment starts with " and " so it can be appended to a larger condition; a
            // keyword "a'b" adds " and username like '%a''b%'", with the quote doubled.
            string sqlwhere = " and usertype in (1,2,3)";
            if (skey != string.Empty)
            {
                sqlwhere += " and username like '%" + skey.Replace("'", "''") + "%'";
            }
            dgMemberList.DataSource = MemberFactory.GetListByPaging(sqlwhere, currentpage, pagesize, ref recordcount);//当前页数据
            dgMemberList.DataBind();

            // Set before PageCount is read in the lines below, since the number of pages derives
            // from these two values.
            pager.RecordCount = recordcount;
            pager.PageSize = pagesize;
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 每页：<font color='blue'><b>" + pagesize.ToString() + "</b></font>";
            pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";

        }

        /// <summary>
        /// Applies to data rows only. Each data row must contain a LinkButton with ID lnkDelete,
        /// whose FindControl result is used without a null check.
        /// </summary>
        protected void dgMemberList_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                e.Item.Attributes.Add("bgcolor", "#ffffff");
                e.Item.Attributes.Add("onmouseover", "this.bgColor='#EBFFDC';");
                e.Item.Attributes.Add("onmouseout", "this.bgColor='#ffffff';");
                ((LinkButton)e.Item.FindControl("lnkDelete")).Attributes.Add("onclick", "javascript:return confirm('提示:删除信息后不可恢复．\\r\\n确定删除？');");
            }
        }

        /// <summary>
        /// Both actions are chosen by CommandArgument, and the member id comes from DataKeys at the
        /// clicked row's index.
        /// </summary>
        protected void dgMemberList_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            if (e.CommandArgument.ToString() == "DeleteInfo")
            {
                int uid = Convert.ToInt32(dgMemberList.DataKeys[e.Item.ItemIndex]);
                // The member's houses and agent record are deleted before the member itself, in
                // that order.
                HouseFactory.DeleteHouseByUid(uid);
                AgentFactory.DeleteAgent(uid);
                MemberFactory.DeleteMember(uid);
                LoadListData();
            }
            else if (e.CommandArgument.ToString() == "CheckInfo")
            {
                int uid = Convert.ToInt32(dgMemberList.DataKeys[e.Item.ItemIndex]);
                Member model = MemberFactory.GetMemberByUid(uid);
                if (model != null)
                {
                    // Flips the approval flag, so each click alternates between checked and
                    // unchecked. A member that no longer exists is skipped, and the list still
                    // reloads.
                    model.ischecked = !model.ischecked;
                    MemberFactory.UpdateMember(model);
                }
                LoadListData();
            }
        }

        protected void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            pager.CurrentPageIndex = e.NewPageIndex;
            LoadListData();
        }


        /// <summary>
        /// Maps a stored user type code to its display label; any other code, null included, gives
        /// an empty string.
        /// </summary>
        public string TransferUserTypeDesc(string usertype)
        {
            switch (usertype)
            {
                case "1":
                    return "个人会员";                    
                case "2":
                    return "经纪人";                    
                case "3":
                    return "房产中介";                    
                case "9":
                    return "管理员";                    
                default:
                    return string.Empty;
            }
        }
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Back to page 1 so the new filter starts from its first page.
            pager.CurrentPageIndex = 1;
            LoadListData();
        }
    }
}
