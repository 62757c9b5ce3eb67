/*
 * Lists one broker's houses with sourcetype 2, filtered and paged by query values. LoadListData
 * turns uid, agent, areaid, room, cid, pr and kw into a chain of " and ..." clauses for
 * HouseFactory.GetListByPaging. It then rebuilds the same parameters into the pager URL, so page
 * links keep the filters. The Output*Html methods build link lists for the markup, each pointing
 * at selllist.aspx with a single filter.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraleBex.Core.Factory;
using BraleBex.Core.Model;
using BraleBex.Core.Common;
using BraleBex.Core.Business;

namespace BraleBex.Web.broker
{
    /// <summary>
    /// 二手房列表页
    /// </summary>
    public partial class sell : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // The list is built only on the first request.
                LoadListData();
            }
        }

        /// <summary>
        /// Holds the broker loaded for the uid so the markup can read it; it stays null until
        /// LoadListData sets it.
        /// </summary>
        private Broker _brokerInfo = null;
        public Broker BrokerInfo
        {
            get { return _brokerInfo; }
            set { _brokerInfo = value; }
        }

        /// <summary>
        /// 加载列表数据
        /// </summary>
        private void LoadListData()
        {

            int uid = HYRequest.GetQueryInt("uid", 0);
            // uid 0 means no broker was named. The visitor is redirected and the response ended,
            // so no listing query runs without the uid clause.
            if (uid == 0) { Response.Redirect("http://www.portal.example"); Response.End(); }
            BrokerInfo = BrokerFactory.GetBrokerByUid(uid);
            int areaid = HYRequest.GetQueryInt("areaid", 0);
            int pr = HYRequest.GetQueryInt("pr", 0);
            int room = HYRequest.GetQueryInt("room", 0);
            int cid = HYRequest.GetQueryInt("cid", 0);

            // -1 is the "no filter" default; only 0 or 1 add an isagent clause.
            int isagent = HYRequest.GetQueryInt("agent", -1);

            // The keyword is URL-decoded, stripped of HTML, and cleared of ' % * $ ^ + - and
            // backtick before it goes into the like pattern. For example, "a'b%c" becomes "abc".
            string kw = Server.UrlDecode(HYRequest.GetQueryString("kw").Trim());
            kw = HtmlHelper.Html2Text(kw, false);
            kw = kw.Replace("'", "").Replace("%", "").Replace("*", "").Replace("$", "").Replace("$", "").Replace("^", "")
                  .Replace("+", "").Replace("-", "").Replace("`", "");

            // Every clause starts with " and ", so any mix of the optional filters below can be
            // appended in turn.
            string filterStr = " and sourcetype=2 and uid=" + uid;

            if (isagent == 1 || isagent == 0)
            {
                filterStr += " and isagent=" + isagent;
            }
            if (areaid > 0) filterStr += " and areaid=" + areaid;
            // A room value above 5 means "more than five": room=6 (the last room link) gives
            // roomcount>5, while room=3 gives roomcount=3.
            if (room > 5) filterStr += " and roomcount>5";
            else if (room > 0) filterStr += " and roomcount=" + room;
            if (cid > 0) filterStr += " and classid=" + cid;

            if (pr > 0)
            {
                // pr is a rank id, not a price. An id that GetSellRankDetail does not know (null)
                // adds no price clause; a known rank bounds sellmoney inclusively at both ends.
                PriceRank rankInfo = PriceRank.GetSellRankDetail(pr);
                if (rankInfo != null)
                {
                    filterStr += " and (sellmoney >= " + rankInfo.MinPrice + " and sellmoney <= " + rankInfo.MaxPrice + ")";
                }
            }

            // The same cleaned keyword is matched anywhere in either title or zone.
            if (kw != string.Empty) filterStr += string.Format(" and (title like '%{0}%' or [zone] like '%{0}%')", kw);

            // Fifteen rows per page, starting at page 1 by default; totalCount is filled through
            // ref by the paging call and then fed to the pager.
            int pageSize = 15;
            int currentPage = HYRequest.GetQueryInt("p", 1);
            int totalCount = 0;
            rptList.DataSource = HouseFactory.GetListByPaging(filterStr, currentPage, pageSize, ref totalCount);
            rptList.DataBind();
            //绑定页码
            string pageUrl = "sell.aspx?p={0}";
            // {0} is left in place for the page number. The filters are appended with the same
            // conditions used above, so every page link repeats the current query.
            pageUrl += "&uid=" + uid;
            if (isagent == 1 || isagent == 0) pageUrl += "&agent=" + isagent;
            if (areaid > 0) pageUrl += "&areaid=" + areaid;
            if (room > 0) pageUrl += "&room=" + room;
            if (cid > 0) pageUrl += "&cid=" + cid;
            if (pr > 0) pageUrl += "&pr=" + pr;
            // The keyword was URL-decoded above, so it is encoded again before going into the
            // link.
            if (kw != string.Empty) pageUrl += "&kw=" + Server.UrlEncode(kw);
            ltlPager.Text = Utils.BuildPager(totalCount, pageSize, currentPage, pageUrl);
        }

        public string OutputAreaListHtml()
        {
            StringBuilder sb = new StringBuilder("");
            DataTable dt = AreaFactory.GetAll();
            foreach (DataRow dr in dt.Rows)
            {
                // Builds one link per area row from its aid and name columns.
                sb.Append(string.Format("<a href='selllist.aspx?areaid={0}'>{1}</a> ", dr["aid"].ToString(), dr["name"].ToString()));
            }
            return sb.ToString();
        }

        /// <summary>
        /// 输出价格区间
        /// </summary>
        /// <returns></returns>
        public string OutputPriceRankHtml()
        {
            StringBuilder sb = new StringBuilder("");
            List<PriceRank> prs = PriceRank.GetSellPriceRanks();
            foreach (PriceRank pr in prs)
            {
                // Each link carries the rank id that LoadListData later resolves back to a price
                // range.
                sb.Append(string.Format("<a href='selllist.aspx?pr={0}'>{1}</a> ", pr.RankId, pr.RankDesc));
            }
            return sb.ToString();
        }

        //输出几室
        public string OutputRoomCountHtml()
        {
            StringBuilder sb = new StringBuilder("");
            sb.Append(string.Format("<a href='selllist.aspx?room={0}'>{1}</a> ", 1, "1室"));
            sb.Append(string.Format("<a href='selllist.aspx?room={0}'>{1}</a> ", 2, "2室"));
            sb.Append(string.Format("<a href='selllist.aspx?room={0}'>{1}</a> ", 3, "3室"));
            sb.Append(string.Format("<a href='selllist.aspx?room={0}'>{1}</a> ", 4, "4室"));
            sb.Append(string.Format("<a href='selllist.aspx?room={0}'>{1}</a> ", 5, "5室"));
            // The value 6 pairs with the room > 5 branch in LoadListData, which turns it into
            // roomcount>5.
            sb.Append(string.Format("<a href='selllist.aspx?room={0}'>{1}</a> ", 6, "5室以上"));
            return sb.ToString();
        }

        //输出楼盘类型
        public string OutputHouseClassHtml()
        {
            StringBuilder sb = new StringBuilder("");
            DataTable dt = HouseClassFactory.GetAll();
            foreach (DataRow dr in dt.Rows)
            {
                // Builds one link per house class row from its cid and name columns.
                sb.Append(string.Format("<a href='selllist.aspx?cid={0}'>{1}</a> ", dr["cid"].ToString(), dr["name"].ToString()));
            }
            return sb.ToString();
        }
    }
}
