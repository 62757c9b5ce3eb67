/*
 * Builds the public rental listing from query-string filters for agent status, area, room count,
 * class, price range and keyword. LoadListData turns each present filter into a SQL condition
 * fragment appended after a fixed sourcetype=1 clause. It fetches page p at 15 rows from
 * HouseFactory and builds a pager URL that carries the same filters forward. The public Output
 * methods return anchor lists back to this page, each link setting a single filter.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraleBex.Core.Factory;
using BraleBex.Core.Common;
using BraleBex.Core.Model;
using System.Text;
using BraleBex.Core.Business;
using System.Collections.Generic;

namespace BraleBex.Web
{
    public partial class rentallist : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                LoadListData();
            }
        }

        //加载列表数据
        private void LoadListData()
        {
            int areaid = HYRequest.GetQueryInt("areaid", 0);
            int priceRankId = HYRequest.GetQueryInt("pr", 0);
            int roomCount = HYRequest.GetQueryInt("room", 0);
            int classId = HYRequest.GetQueryInt("cid", 0);
            // The default -1 means no agent filter; only 0 and 1 are applied, both in the
            // condition and in the pager URL.
            int isAgent = HYRequest.GetQueryInt("agent", -1);
            string kw = Server.UrlDecode(HYRequest.GetQueryString("kw").Trim());
            kw = HtmlHelper.Html2Text(kw, false);
            // The keyword loses quote, %, *, $, ^, +, - and backtick characters before it enters
            // the like clause, so "2+1" searches for "21".
            kw = kw.Replace("'", ""); kw = kw.Replace("%", "");kw = kw.Replace("*", ""); kw = kw.Replace("$", ""); kw = kw.Replace("$", ""); kw = kw.Replace("^", ""); kw = kw.Replace("+", ""); kw = kw.Replace("-", "");
            kw = kw.Replace("`", "");

            string condition = " and sourcetype=1";
            if (isAgent == 1 || isAgent == 0)
            {
                condition += " and isagent=" + isAgent;
            }
            if (areaid > 0) condition += " and areaid=" + areaid;
            // Room value 6 is the "5室以上" link, so anything above 5 becomes roomcount>5; values 1
            // to 5 match exactly, e.g. room=3 adds " and roomcount=3".
            if (roomCount > 5) condition += " and roomcount>5";
            else if (roomCount > 0) condition += " and roomcount=" + roomCount;//户型
            if (classId > 0) condition += " and classid=" + classId;//分类

            if (priceRankId > 0)
            {
                //开始处理租金区间
                PriceRank item = PriceRank.GetRentalRankDetail(priceRankId);
                // An unknown rank id adds no price condition; a known one adds an inclusive range
                // from MinPrice to MaxPrice.
                if (item != null)
                {
                    condition += " and (rentmoney >= " + item.MinPrice + " and rentmoney <= " + item.MaxPrice + ")";
                }
            }
            if (kw != string.Empty) condition += string.Format(" and (title like '%{0}%' or [zone] like '%{0}%')", kw);

            int pageSize = 15;
            int p = HYRequest.GetQueryInt("p", 1);
            int recordCount = 0;
            this.rptList.DataSource = HouseFactory.GetListByPaging(condition, p, pageSize, ref recordCount);
            this.rptList.DataBind();

            // The {0} slot is left for the page number, and every active filter is repeated so
            // paging keeps the same result set. The keyword is URL-encoded again because it was
            // decoded above.
            string queryurlformat = "rentallist.aspx?p={0}";
            if (isAgent == 1 || isAgent == 0)
                queryurlformat += "&agent=" + isAgent;
            if (areaid>0)
                queryurlformat += "&areaid=" + areaid;
            if (roomCount>0)//户型
                queryurlformat += "&room=" + roomCount;
            if (classId>0)//分类
                queryurlformat += "&cid=" + classId;
            if (priceRankId > 0)
                queryurlformat += "&pr=" + priceRankId;
            if (kw != string.Empty)
                queryurlformat += "&kw=" + Server.UrlEncode(kw);
            this.ltlPager.Text = Utils.BuildPager(recordCount, pageSize, p, queryurlformat);
        }


        /// <summary>
        /// Each area link carries only areaid, so choosing an area drops any other filter.
        /// </summary>
        public string OutputAreaListHtml()
        {
            StringBuilder strHtml = new StringBuilder();
            DataTable dt = AreaFactory.GetAll();
            foreach (DataRow dr in dt.Rows)
            {
                strHtml.Append(string.Format("<a href='rentallist.aspx?areaid={0}'>{1}</a> ", dr["aid"].ToString(), dr["name"].ToString()));
            }

            return strHtml.ToString();
        }

        //输出租金选项列表
        public string OutputPriceRankHtml()
        {
            StringBuilder strHtml = new StringBuilder();

            // Price links use the rental ranks, whose RankId GetRentalRankDetail looks up when the
            // link is followed.
            List<PriceRank> items = PriceRank.GetRentalPriceRanks();
            foreach (PriceRank item in items)
            {
                strHtml.Append(string.Format("<a href='rentallist.aspx?pr={0}'>{1}</a> ", item.RankId, item.RankDesc));
            }

            return strHtml.ToString();
        }

        //输出户型选项列表
        public string OutputRoomCountHtml()
        {
            StringBuilder strHtml = new StringBuilder();

            strHtml.Append(string.Format("<a href='rentallist.aspx?room={0}'>{1}</a> ", 1, "1室"));
            strHtml.Append(string.Format("<a href='rentallist.aspx?room={0}'>{1}</a> ", 2, "2室"));
            strHtml.Append(string.Format("<a href='rentallist.aspx?room={0}'>{1}</a> ", 3, "3室"));
            strHtml.Append(string.Format("<a href='rentallist.aspx?room={0}'>{1}</a> ", 4, "4室"));
            strHtml.Append(string.Format("<a href='rentallist.aspx?room={0}'>{1}</a> ", 5, "5室"));
            // Value 6 is labelled 5室以上 and maps to roomcount>5 in LoadListData.
            strHtml.Append(string.Format("<a href='rentallist.aspx?room={0}'>{1}</a> ", 6, "5室以上"));

            return strHtml.ToString();
        }

        public string OutputHouseClassHtml()
        {
            StringBuilder strHtml = new StringBuilder();
            DataTable dt = HouseClassFactory.GetAll();
            foreach (DataRow dr in dt.Rows)
            {
                // Class links likewise carry only cid.
                strHtml.Append(string.Format("<a href='rentallist.aspx?cid={0}'>{1}</a> ", dr["cid"].ToString(), dr["name"].ToString()));
            }

            return strHtml.ToString();
        }
    }
}
