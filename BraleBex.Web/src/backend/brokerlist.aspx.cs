/*
 * Admin page listing brokers ten per page, ordered by datecreated, with an AspNetPager control.
 * Row commands either delete a broker or flip its checked flag and copy the new flag onto the
 * member with the same uid. Every change is followed by rebinding the current page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraleBex.Core.Model;
using BraleBex.Core.Factory;
using BraleBex.Core.Business;
using BraleBex.Core.Common;

namespace BraleBex.Web.backend
{
    public partial class brokerlist : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Security.CheckAdministerAndRedirect();

            if (!this.Page.IsPostBack)
            {
                LoadListData();
            }
        }

        private void LoadListData()
        {
            // Paging happens in BrokerFactory: it gets a page index and a size and fills
            // recordCount by ref. The pager uses recordCount to work out the page count. Example:
            // 23 brokers at 10 per page gives 3 pages.
            int pageSize = 10;
            int currentPageIndex = pager.CurrentPageIndex;
            int recordCount = 0;

            // A single space is passed as the filter text.
            dgBrokerList.DataSource = BrokerFactory.GetListByPaging(" ", "datecreated", currentPageIndex, pageSize, ref recordCount);
            dgBrokerList.DataBind();

            pager.RecordCount = recordCount;
            pager.PageSize = pageSize;

            // The info text starts with an assignment, so each bind replaces the previous text
            // instead of adding to it.
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 每页：<font color='blue'><b>" + pageSize.ToString() + "</b></font>";
            pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
        }

        protected void dgBrokerList_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            if (e.CommandArgument.ToString() == "DeleteInfo")
            {
                // The grid's data key serves as the uid for both the broker and the member
                // lookups.
                int uid = Convert.ToInt32(dgBrokerList.DataKeys[e.Item.ItemIndex]);
                BrokerFactory.DeleteBroker(uid);
                LoadListData();
            }
            else if (e.CommandArgument.ToString() == "CheckInfo")
            {
                int uid = Convert.ToInt32(dgBrokerList.DataKeys[e.Item.ItemIndex]);
                Broker broker = BrokerFactory.GetBrokerByUid(uid);
                // Toggles rather than sets: one click checks an unchecked broker, and a second
                // click unchecks it. The member's flag is then set to match the broker's instead
                // of being toggled, so the two end up equal even if they differed before.
                broker.ischecked = !broker.ischecked;
                BrokerFactory.UpdateBroker(broker);
                Member member = MemberFactory.GetMemberByUid(uid);
                if (member != null)
                {
                    member.ischecked = broker.ischecked;
                    MemberFactory.UpdateMember(member);
                }
                LoadListData();
            }
        }

        protected void dgBrokerList_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                e.Item.Attributes.Add("bgcolor", "#ffffff");
                e.Item.Attributes.Add("onmouseover", "this.bgColor='#EBFFDC';");
                e.Item.Attributes.Add("onmouseout", "this.bgColor='#ffffff';");

                ((LinkButton)e.Item.FindControl("lnkDelete")).Attributes.Add("onclick", "javascript:return confirm('提示:删除信息后不可恢复．\\r\\n确定删除？');");
            }
        }

        protected void pager_PageChanged(Object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            // The pager must get the new index before LoadListData runs, because LoadListData
            // reads CurrentPageIndex to choose the page.
            pager.CurrentPageIndex = e.NewPageIndex;
            LoadListData();
        }
    }
}
