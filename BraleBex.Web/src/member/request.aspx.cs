/*
 * Member page that lists the member's own requests of one type, chosen by "t". "hiring" maps to
 * requesttype 1 and "buy" to 2; anything else is redirected to hiring. The list is paged with the
 * pager at ten per page. GetEditLink picks the edit page from the same type. Batch delete walks
 * the repeater rows, removes checked rows the member owns, and then rebinds.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Wuqi.Webdiyer;
using BraleBex.Core.Factory;
using BraleBex.Core.Business;
using BraleBex.Core.Common;
using BraleBex.Core.Model;

namespace BraleBex.Web.member
{ 
    public partial class request : System.Web.UI.Page
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            LoginMember loginMember = Security.Check();
            if (loginMember == null)
            {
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
            // Every query is scoped to the logged-in member's uid.
            string where = " and uid=" + loginMember.uid;
            if (this.RequestType == "hiring")
            {
                where += " and requesttype=1";
                // Only the tab matching the type is shown.
                phHouseTabHiring.Visible = true;
                phHouseTabBuy.Visible = false;
            }
            else if (this.RequestType == "buy")
            {
                where += " and requesttype=2";
                phHouseTabHiring.Visible = false;
                phHouseTabBuy.Visible = true;
            }
            else
            {
                // Unknown or missing types are sent to the hiring list.
                Response.Redirect("request.aspx?t=hiring");
            }

            int pageSize = 10;
            // The pager holds the page index; pager_PageChanged sets it before calling this
            // method.
            int pageIndex = pager.CurrentPageIndex;
            int recordCount = 0;
            rptRequestList.DataSource = RequestHouseFactory.GetListByPaging(where, pageIndex, pageSize, ref recordCount);
            rptRequestList.DataBind();
            pager.RecordCount = recordCount;
            pager.PageSize = pageSize;

            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 每页：<font color='blue'><b>" + pageSize.ToString() + "</b></font>";
            pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
            // Attaches the client-side delete check on each bind.
            btnDelete.Attributes.Add("onclick", "javascript:return CheckDeleteHandle(this);");
        }

        protected void pager_PageChanged(Object src, PageChangedEventArgs e)
        {
            pager.CurrentPageIndex = e.NewPageIndex;
            LoadPageListData();
        }

        private string RequestType
        {
            get
            {
                // Read fresh on each access and lowercased, so "Buy" and "buy" select the same
                // list.
                return HYRequest.GetQueryString("t").ToLower();
            }
        }

        public string GetEditLink(object obj)
        {
            // obj is the row's id as bound in the markup.
            string hid = obj.ToString();
            if (this.RequestType == "hiring")
            {
                return "edithiring.aspx?hid=" + hid;
            }
            else if (this.RequestType == "buy")
            {
                return "editbuy.aspx?hid=" + hid;
            }
            else
                return "#";
        }

        /// <summary>
        /// 批量删除
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            LoginMember loginMember = Security.Check();
            RepeaterItemCollection rpItems = this.rptRequestList.Items;
            foreach (RepeaterItem rpItem in rpItems)
            {
                // Each row carries a checkbox and a text box holding that row's id.
                CheckBox chk = rpItem.FindControl("chkSelectItem") as CheckBox;
                TextBox txtSelectItemValue = rpItem.FindControl("txtSelectItemValue") as TextBox;
                if (chk.Checked)
                {
                    // Int32.Parse throws if the box does not contain an integer.
                    int id = Int32.Parse(txtSelectItemValue.Text.Trim());
                    RequestHouse requestHouse = RequestHouseFactory.GetRequestHouseById(id);
                    // Each id is re-fetched and must belong to the member before it is deleted.
                    if (requestHouse != null && loginMember != null && requestHouse.uid == loginMember.uid)
                    {
                        RequestHouseFactory.DeleteById(id);
                    }
                }
            }
            // Rebinds after deletion, keeping the current page index.
            LoadPageListData();
        }
    }
}
