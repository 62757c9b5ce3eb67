/*
 * Shows one broker's rental listings as a filtered, paged list and builds filter-link HTML. On
 * first load Page_Load calls LoadListData. LoadListData reads the broker uid and filter values
 * from the query string, appends each active filter to a criteria fragment and asks HouseFactory
 * for one page of rows. It then builds a pager URL that carries the same filters forward.
 * BrokerInfo exposes the broker loaded for that uid. The four Output...Html methods each build a
 * run of anchor tags that point to rentallist.aspx with one filter value.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using BraleBex.Core.Factory;
using BraleBex.Core.Common;
using BraleBex.Core.Business;
using BraleBex.Core.Model;

namespace BraleBex.Web.broker
{
    public class rental : Page
    {
        protected header header1;
        protected left left1;
        protected Repeater rptList;
        protected Literal ltlPager;
        protected footer footer1;

        /// <summary>
        /// Stays null on postbacks, because only the first request runs LoadListData.
        /// </summary>
        private Broker _brokerInfo = null;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                LoadListData();
            }
        }

        // 设定经纪人经纪人详细信息对象
        public Broker BrokerInfo
        {
            get { return _brokerInfo; }
            set { _brokerInfo = value; }
        }

        private void LoadListData()
        {
            int uid = HYRequest.GetQueryInt("uid", 0);
            // A uid of 0, the fallback passed above, means no broker was named, so the request is
            // sent away instead of being listed.
            if (uid == 0)
            {
                Response.Redirect("http://www.house-portal.example");
                Response.End();
            }
            else
            {
                BrokerInfo = BrokerFactory.GetBrokerByUid(uid);

                int areaid = HYRequest.GetQueryInt("areaid", 0);            // 区域
                int priceRank = HYRequest.GetQueryInt("pr", 0);             // 价格
                int roomCount = HYRequest.GetQueryInt("room", 0);           // 房型
                int cid = HYRequest.GetQueryInt("cid", 0);                  // 物业
                // Defaults to -1, so only an explicit 0 or 1 adds the isagent filter below; any
                // other value keeps both kinds of listing.
                int isagent = HYRequest.GetQueryInt("agent", -1);           // 是否中介发布
                string keyword = Server.UrlDecode(HYRequest.GetQueryString("kw").Trim());             // 查询关键字
                keyword = HtmlHelper.Html2Text(keyword, false);
                // Strips quote, wildcard and operator characters before the keyword is placed
                // inside the LIKE clause below; for example "a-b" becomes "ab".
                keyword = keyword.Replace("'", "").Replace("%", "").Replace("*", "").Replace("$", "").Replace("$", "").Replace("^", "").Replace("+", "").Replace("-", "").Replace("`", "");

                // Every later fragment also begins with " and", so the fragments can be
                // concatenated in any order and passed to GetListByPaging as one string.
                string criteria = " and sourcetype=1 and uid=" + uid;  // 取出该经纪人发布的出租房屋信息

                // 是否只显示中介发布的房源信息
                if (isagent == 1 || isagent == 0) // 中介发布
                {
                    criteria += " and isagent=" + isagent;
                }

                // 添加区域查询条件
                if (areaid > 0)
                    criteria += " and areaid=" + areaid;

                // 添加户型查询条件
                if (roomCount > 5)
                    criteria += " and roomcount>5";
                else if (roomCount > 0)
                    criteria += " and roomcount=" + roomCount;

                // 添加物业类型查询条件
                if (cid > 0)
                    criteria += " and classid=" + cid;

                // 添加价格查询条件
                if (priceRank > 0)
                {
                    PriceRank rank = PriceRank.GetRentalRankDetail(priceRank);
                    // An unknown price band id yields null, and the price filter is then dropped
                    // instead of failing.
                    if (rank != null)
                    {
                        // Both bounds are inclusive; for example, a band with MinPrice 1000 and
                        // MaxPrice 2000 gives "rentmoney >= 1000 and rentmoney <= 2000".
                        criteria += " and (rentmoney >= " + rank.MinPrice + " and rentmoney <= " + rank.MaxPrice + ")";
                    }
                }

                // 关键字
                if (keyword != string.Empty)
                    criteria += string.Format(" and (title like '%{0}%' or [zone] like '%{0}%')", keyword);

                int pageSize = 15;  // 设置每页数量
                // The page number comes from p and defaults to 1; the pager URL below writes it
                // back through its {0} placeholder.
                int pageIndex = HYRequest.GetQueryInt("p", 1); // 页码
                int recordCount = 0;  // 总记录数

                // GetListByPaging fills recordCount with the total number of matches across all
                // pages, which BuildPager needs below.
                rptList.DataSource = HouseFactory.GetListByPaging(criteria, pageIndex, pageSize, ref recordCount);
                rptList.DataBind();

                // 绑定页码
                // 绑定页码
                string strUrl = "rental.aspx?p={0}";

                // Each active filter is repeated under the same query name it was read from, so
                // moving between pages keeps the current filters.
                strUrl += "&uid=" + uid;

                if (isagent == 1 || isagent == 0)
                {
                    strUrl += "&agent=" + isagent;
                }
                if (areaid > 0)
                {
                    strUrl += "&areaid=" + areaid;
                }
                // The raw room value is passed on, so room=6 keeps producing the roomcount>5
                // filter on later pages.
                if (roomCount > 0)
                {
                    strUrl += "&room=" + roomCount;
                }
                if (cid > 0)
                {
                    strUrl += "&cid=" + cid;
                }
                if (priceRank > 0)
                {
                    strUrl += "&pr=" + priceRank;
                }
                if (keyword != string.Empty)
                {
                    // The cleaned keyword, not the raw input, is re-encoded, so later pages search
                    // the same filtered text.
                    strUrl += "&kw=" + Server.UrlEncode(keyword);
                }

                ltlPager.Text = Utils.BuildPager(recordCount, pageSize, pageIndex, strUrl);
            }
        }

        // 生成区域列表html
        public string OutputAreaListHtml()
        {
            // Each area row becomes a link that filters rentallist.aspx by its aid, not this
            // broker page.
            StringBuilder result = new StringBuilder("");

            // 获取列表数据
            DataTable dt = AreaFactory.GetAll();

            // 生成列表html
            foreach (DataRow dr in dt.Rows)
            {
                result.Append(string.Format("<a href='rentallist.aspx?areaid={0}'>{1}</a> ", dr["aid"].ToString(), dr["name"].ToString()));
            }

            return result.ToString();
        }

        // 输出价格区间列表
        public string OutputPriceRankHtml()
        {
            StringBuilder strHtml = new StringBuilder("");

            List<PriceRank> ranks = PriceRank.GetRentalPriceRanks();
            foreach (PriceRank rank in ranks)
            {
                // The link value is the band's RankId, the same id that GetRentalRankDetail
                // resolves when a list page reads pr.
                strHtml.Append(string.Format("<a href='rentallist.aspx?pr={0}'>{1}</a> ", rank.RankId, rank.RankDesc));
            }

            return strHtml.ToString();
        }

        // 输出房型类型列表
        public string OutputRoomCountHtml()
        {
            StringBuilder result = new StringBuilder("");

            // Values 1 to 5 ask for exact room counts; value 6 stands for "more than 5", matching
            // the roomCount > 5 rule in LoadListData.
            result.Append(string.Format("<a href='rentallist.aspx?room={0}'>{1}</a> ", 1, "1室"));
            result.Append(string.Format("<a href='rentallist.aspx?room={0}'>{1}</a> ", 2, "2室"));
            result.Append(string.Format("<a href='rentallist.aspx?room={0}'>{1}</a> ", 3, "3室"));
            result.Append(string.Format("<a href='rentallist.aspx?room={0}'>{1}</a> ", 4, "4室"));
            result.Append(string.Format("<a href='rentallist.aspx?room={0}'>{1}</a> ", 5, "5室"));
            result.Append(string.Format("<a href='rentallist.aspx?room={0}'>{1}</a> ", 6, "5室以上"));

            return result.ToString();
        }

        // 生成房屋物业类型列表html
        public string OutputHouseClassHtml()
        {
            StringBuilder result = new StringBuilder("");

            // 获取列表数据
            DataTable dt = HouseClassFactory.GetAll();

            // 生成列表html
            foreach (DataRow dr in dt.Rows)
            {
                // Each property class links by its cid, which LoadListData turns into a classid
                // filter.
                result.Append(string.Format("<a href='rentallist.aspx?cid={0}'>{1}</a> ", dr["cid"].ToString(), dr["name"].ToString()));
            }

            return result.ToString();
        }

    }
}
