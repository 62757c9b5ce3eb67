/*
 * Lists the logged-in member's own listings, optionally narrowed to rentals or sales by the t
 * query value. It lets the member delete, refresh, recommend or unrecommend the checked rows.
 * LoadPageListData builds the criteria from the member's uid and HouseType, shows the matching tab
 * placeholder, binds one page from HouseFactory and configures the AspNetPager. It runs on first
 * load, on page change and at the end of each action handler, so the list shows the result. Each
 * action walks the repeater rows and reads the hid from a per-row text box. It acts only on
 * checked rows whose house belongs to the current member, as IsOwnHouse checks.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraleBex.Core.Common;
using BraleBex.Core.Business;
using BraleBex.Core.Factory;
using BraleBex.Core.Model;

namespace BraleBex.Web.member
{
    public class house : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected siteheader siteheader1;
        protected membernav membernav1;
        protected PlaceHolder phHouseTabAll;
        protected PlaceHolder phHouseTabRental;
        protected PlaceHolder phHouseTabSell;
        protected Repeater rptHouseList;
        protected Wuqi.Webdiyer.AspNetPager pager;
        protected Button btnRefresh;
        protected Button btnDelete;
        protected Button btnCommend;
        protected Button btnCancelCommend;
        protected sitefooter sitefooter1;

        protected void Page_Load(object sender, EventArgs e)
        {
            LoginMember loginMember = Security.Check();
            if (loginMember == null)
            {
                // Redirect with only a URL ends the response, so the code below does not run for
                // anonymous visitors.
                Response.Redirect("/login.aspx");
            }

            if (!Page.IsPostBack)
            {
                LoadPageListData();
            }
        }

        private void LoadPageListData()
        {
            LoginMember loginMember = Security.Check();
            // Every query is scoped to the member's own uid before any type filter is added.
            string criteria = " and uid=" + loginMember.uid;

            // Any t other than rental or sell, including a missing one, lists every type under the
            // "all" tab.
            if (HouseType == "rental")
            {
                criteria += " and sourcetype=1";

                phHouseTabRental.Visible = true;
                phHouseTabSell.Visible = false;
                phHouseTabAll.Visible = false;
            }
            else if (HouseType == "sell")
            {
                criteria += " and sourcetype=2";

                phHouseTabRental.Visible = false;
                phHouseTabSell.Visible = true;
                phHouseTabAll.Visible = false;
            }
            else
            {
                phHouseTabRental.Visible = false;
                phHouseTabSell.Visible = false;
                phHouseTabAll.Visible = true;
            }

            int pageSize = 10;  // 设置每页数量
            // On a page change, pager_PageChanged sets CurrentPageIndex before calling this
            // method, so the new page is fetched.
            int pageIndex = pager.CurrentPageIndex; // 页码
            int recordCount = 0;  // 总记录数

            rptHouseList.DataSource = HouseFactory.GetListByPaging(criteria, pageIndex, pageSize, ref recordCount);
            rptHouseList.DataBind();

            // RecordCount and PageSize are assigned before PageCount is read for the info text,
            // because the pager derives the page count from them.
            pager.RecordCount = recordCount;
            pager.PageSize = pageSize;
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount + "</b></font>"
                                        + " 总页数：<font color='blue'><b>" + pager.PageCount + "</b></font>"
                                        + " 每页：<font color='blue'><b>" + pageSize + "</b></font>"
                                        + " 当前页：<font color='red'><b>" + pager.CurrentPageIndex + "</b></font>";

            // 按角色显示操作按钮
            btnRefresh.Visible = false;
            // Only brokers get the refresh button turned on, and only here are the two recommend
            // buttons switched visible.
            if (loginMember.IsBroker)
            {
                btnCancelCommend.Visible = true;
                btnCommend.Visible = true;
                btnRefresh.Visible = true;
            }

            // 添加删除提示
            btnDelete.Attributes.Add("onclick", "javascript:return CheckDeleteHandle(this);");
        }

        protected void pager_PageChanged(Object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            // The pager does not move itself; the new index must be stored before the list is
            // rebound.
            pager.CurrentPageIndex = e.NewPageIndex;
            LoadPageListData();
        }

        // 页面传值变量，用于区分出租和出售的房屋信息
        private string HouseType
        {
            // Read from the query string on each access and lower-cased, so "Rental" and "rental"
            // select the same tab.
            get { return HYRequest.GetQueryString("t").ToLower(); }
        }

        protected void rptHouseList_ItemCreated(object sender, RepeaterItemEventArgs e)
        {

        }

        /// <summary>
        /// sourcetype 1 is a rental and 2 is a sale; any other value yields "#", a link that goes
        /// nowhere.
        /// </summary>
        public string GetEditLink(int hid, int sourcetype)
        {
            if (sourcetype == 1)
                return "editrental.aspx?hid=" + hid;
            else if (sourcetype == 2)
                return "editsell.aspx?hid=" + hid;

            return "#";
        }

        // 选中的房源须属于当前会员
        private bool IsOwnHouse(int hid)
        {
            // Looks the hid up again and compares its owner with the current login, so a row whose
            // posted hid belongs to someone else is skipped.
            House house = HouseFactory.GetHouseByHid(hid);
            return house != null && house.uid == Security.Check().uid;
        }

        // 删除
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            RepeaterItemCollection rptItems = this.rptHouseList.Items;
            LoginMember loginMember = Security.Check();

            foreach (RepeaterItem ri in rptItems)
            {
                CheckBox ChkItem = ri.FindControl("chkSelectItem") as CheckBox;
                TextBox txtSelectItemValue = ri.FindControl("txtSelectItemValue") as TextBox;

                // Unchecked rows and rows failing the ownership check are left alone; the hid is
                // taken from the row's text box as posted.
                if (ChkItem.Checked && IsOwnHouse(int.Parse(txtSelectItemValue.Text.Trim())))
                {
                    HouseBLL.DeleteHouse(int.Parse(txtSelectItemValue.Text.Trim()));

                    // After each deletion the sale count, rental count and last-update time are
                    // recomputed for agents or brokers; deleting three rows runs these updates
                    // three times, and plain members get none.
                    if (loginMember.IsAgent)
                    {
                        AgentFactory.UpdateSellCount(loginMember.uid);
                        AgentFactory.UpdateRentalCount(loginMember.uid);
                        AgentFactory.UpdateDateUpdated(loginMember.uid);
                    }
                    else if (loginMember.IsBroker)
                    {
                        BrokerFactory.UpdateSellCount(loginMember.uid);
                        BrokerFactory.UpdateRentalCount(loginMember.uid);
                        BrokerFactory.UpdateDateUpdated(loginMember.uid);
                    }
                }
            }

            LoadPageListData();
        }

        // 刷新
        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            RepeaterItemCollection rptItems = this.rptHouseList.Items;

            foreach (RepeaterItem ri in rptItems)
            {
                CheckBox ChkItem = ri.FindControl("chkSelectItem") as CheckBox;
                TextBox txtSelectItemValue = ri.FindControl("txtSelectItemValue") as TextBox;

                if (ChkItem.Checked && IsOwnHouse(int.Parse(txtSelectItemValue.Text.Trim())))
                {
                    // 更新发布时间
                    HouseFactory.UpdateDateTime(int.Parse(txtSelectItemValue.Text.Trim()));
                }
            }

            LoginMember loginMember = Security.Check();
            // The broker's last-update time is touched even when no row was checked.
            BrokerFactory.UpdateDateUpdated(loginMember.uid);

            LoadPageListData();
        }

        // 推荐
        protected void btnCommend_Click(object sender, EventArgs e)
        {
            RepeaterItemCollection rptItems = this.rptHouseList.Items;

            foreach (RepeaterItem ri in rptItems)
            {
                CheckBox ChkItem = ri.FindControl("chkSelectItem") as CheckBox;
                TextBox txtSelectItemValue = ri.FindControl("txtSelectItemValue") as TextBox;

                if (ChkItem.Checked && IsOwnHouse(int.Parse(txtSelectItemValue.Text.Trim())))
                {
                    // true marks the listing as recommended; btnCancelCommend_Click passes false
                    // for the same rows.
                    HouseFactory.UpdateCommend(int.Parse(txtSelectItemValue.Text.Trim()), true);
                }
            }

            LoadPageListData();
        }

        // 取消推荐
        protected void btnCancelCommend_Click(object sender, EventArgs e)
        {
            RepeaterItemCollection rptItems = this.rptHouseList.Items;

            foreach (RepeaterItem ri in rptItems)
            {
                CheckBox ChkItem = ri.FindControl("chkSelectItem") as CheckBox;
                TextBox txtSelectItemValue = ri.FindControl("txtSelectItemValue") as TextBox;

                if (ChkItem.Checked && IsOwnHouse(int.Parse(txtSelectItemValue.Text.Trim())))
                {
                    HouseFactory.UpdateCommend(int.Parse(txtSelectItemValue.Text.Trim()), false);
                }
            }

            // The list is rebound so the rows show their changed recommendation state.
            LoadPageListData();
        }
    }
}
