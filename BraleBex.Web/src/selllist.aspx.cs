/*
 * Public listing of houses for sale, filtered and paged by query-string parameters. LoadListData
 * turns areaid, pr, room, cid, agent and kw into a SQL condition string that always starts with
 * sourcetype=2. It then asks HouseFactory for one page of 15 and builds pager links that carry the
 * same filters. The four public Output methods render filter links for the markup, each setting a
 * single parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraleBex.Core.Common;
using BraleBex.Core.Model;
using BraleBex.Core.Factory;
using BraleBex.Core.Business;
using System.Data;

namespace BraleBex.Web
{
    public partial class selllist : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                LoadListData();
            }
        }

        private void LoadListData()
        {
            int areaId = HYRequest.GetQueryInt("areaid", 0);
            int priceRank = HYRequest.GetQueryInt("pr", 0);
            int roomcount = HYRequest.GetQueryInt("room", 0);
            int classid = HYRequest.GetQueryInt("cid", 0);
            // Agent defaults to -1, so only an explicit 0 or 1 adds an isagent filter.
            int isagent = HYRequest.GetQueryInt("agent", -1);
            string keyword = Server.UrlDecode(HYRequest.GetQueryString("kw").Trim());
            keyword = HtmlHelper.Html2Text(keyword, false);
            // Characters are removed, not escaped, before the keyword goes into a like pattern.
            // Example: kw 50%-off becomes 50off.
            keyword = keyword.Replace("'", "").Replace("%", "").Replace("*", "").Replace("$", "").Replace("$", "").Replace("^", "").Replace("+", "").Replace("-", "").Replace("`", "");

            string conditions = " and sourcetype=2";
            if (isagent == 1 || isagent == 0)
            {
                conditions += " and isagent=" + isagent;
            }
            if (areaId > 0) conditions += " and areaid=" + areaId;
            // Room values above 5 mean more than five rooms. Example: room=6 adds roomcount>5, and
            // room=3 adds roomcount=3.
            if (roomcount > 5) conditions += " and roomcount>5";
            else if (roomcount > 0) conditions += " and roomcount=" + roomcount;
            if (classid > 0) conditions += " and classid=" + classid;

            if (priceRank > 0)
            {
                // PriceRank maps the rank id to a minimum and a maximum price. An id it returns
                // null for adds no price filter.
                PriceRank pr = PriceRank.GetSellRankDetail(priceRank);
                if (pr != null)
                {
                    conditions += " and (sellmoney >= " + pr.MinPrice + " and sellmoney <= " + pr.MaxPrice + ")";
                }
            }

            // The keyword matches title or zone as a substring, with zone written in brackets as a
            // column name.
            if (keyword != string.Empty) conditions += string.Format(" and (title like '%{0}%' or [zone] like '%{0}%')", keyword);

            int pageSize = 15;
            // The page index comes from p and defaults to 1, so pages are numbered from 1 in the
            // links.
            int pageIndex = HYRequest.GetQueryInt("p", 1);
            int recordCount = 0;
            rptList.DataSource = HouseFactory.GetListByPaging(conditions, pageIndex, pageSize, ref recordCount);
            rptList.DataBind();

            // {0} is left for Utils.BuildPager to fill with each page number. Every active filter
            // is appended so paging keeps the current filters, and the cleaned keyword is
            // URL-encoded again.
            string pageUrl = "selllist.aspx?p={0}";
            if (isagent == 1 || isagent == 0) pageUrl += "&agent=" + isagent;
            if (areaId > 0) pageUrl += "&areaid=" + areaId;
            if (roomcount > 0) pageUrl += "&room=" + roomcount;
            if (classid > 0) pageUrl += "&cid=" + classid;
            if (priceRank > 0) pageUrl += "&pr=" + priceRank;
            if (keyword != string.Empty) pageUrl += "&kw=" + Server.UrlEncode(keyword);

            ltlPager.Text = Utils.BuildPager(recordCount, pageSize, pageIndex, pageUrl);
        }

        public string OutputAreaListHtml()
        {
            StringBuilder sb = new StringBuilder("");
            DataTable dt = AreaFactory.GetAll();
            // Each area link sets only areaid, so following one drops any other filters now
            // applied.
            foreach (DataRow dr in dt.Rows)
            {
                sb.Append(string.Format("<a href='selllist.aspx?areaid={0}'>{1}</a> ", dr["aid"].ToString(), dr["name"].ToString()));
            }
            return sb.ToString();
        }

        public string OutputPriceRankHtml()
        {
            StringBuilder sb = new StringBuilder("");
            List<PriceRank> list = PriceRank.GetSellPriceRanks();
            foreach (PriceRank pr in list)
            {
                // Price links pass the rank id, which LoadListData resolves through
                // PriceRank.GetSellRankDetail.
                sb.Append(string.Format("<a href='selllist.aspx?pr={0}'>{1}</a> ", pr.RankId, pr.RankDesc));
            }
            return sb.ToString();
        }

        public string OutputRoomCountHtml()
        {
            // Six fixed room links; the sixth passes 6, which LoadListData reads as more than five
            // rooms.
            StringBuilder sb = new StringBuilder("");
            sb.Append(string.Format("<a href='selllist.aspx?room={0}'>{1}</a> ", 1, "1室"));
            sb.Append(string.Format("<a href='selllist.aspx?room={0}'>{1}</a> ", 2, "2室"));
            sb.Append(string.Format("<a href='selllist.aspx?room={0}'>{1}</a> ", 3, "3室"));
            sb.Append(string.Format("<a href='selllist.aspx?room={0}'>{1}</a> ", 4, "4室"));
            sb.Append(string.Format("<a href='selllist.aspx?room={0}'>{1}</a> ", 5, "5室"));
            sb.Append(string.Format("<a href='selllist.aspx?room={0}'>{1}</a> ", 6, "5室以上"));
            return sb.ToString();
        }

        public string OutputHouseClassHtml()
        {
            StringBuilder sb = new StringBuilder("");
            DataTable dt = HouseClassFactory.GetAll();
            // Class links pass the house class id as cid, matching the classid filter in
            // LoadListData.
            foreach (DataRow dr in dt.Rows)
            {
                sb.Append(string.Format("<a href='selllist.aspx?cid={0}'>{1}</a> ", dr["cid"].ToString(), dr["name"].ToString()));
            }
            return sb.ToString();
        }
    }
}
