/*
 * Public list of requests with request type 1, filtered by area, house class and rental price
 * range from the query string, and paged by the p value. The active filters are copied into the
 * pager URL, so moving between pages keeps them. The three Output methods build link lists of
 * price ranges, areas and classes. Each of those links sets a single filter and so drops the
 * others.
 */
using System;
using System.Data;
using System.Collections.Generic;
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

namespace BraleBex.Web
{
    public class hiringlist : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected siteheader siteheader1;
        protected leftbox leftbox1;
        protected Repeater rptList;
        protected Literal ltlPager;
        protected sitefooter sitefooter1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                LoadListData();
            }
        }

        private void LoadListData()
        {
            // Each filter counts only when greater than 0, so a missing or zero value means no
            // filter.
            int areaid = HYRequest.GetQueryInt("areaid", 0);
            int pr = HYRequest.GetQueryInt("pr", 0);
            int cid = HYRequest.GetQueryInt("cid", 0);
            string strWhere = " and requesttype=1";
            if (areaid > 0) strWhere += " and areaid=" + areaid;
            if (cid > 0) strWhere += " and classid=" + cid;
            if (pr > 0)
            {
                // An unknown rank id gives null and adds no price clause. Otherwise both bounds
                // are inclusive: a rank with MinPrice 500 and MaxPrice 1000 adds " and (rentmoney
                // >= 500 and rentmoney <= 1000)".
                PriceRank rank = PriceRank.GetRentalRankDetail(pr);
                if (rank != null)
                {
                    strWhere += " and (rentmoney >= " + rank.MinPrice + " and rentmoney <= " + rank.MaxPrice + ")";
                }
            }

            // The page number defaults to 1 when p is absent.
            int pagesize = 15, currentpage = HYRequest.GetQueryInt("p", 1), recordcount = 0;
            rptList.DataSource = RequestHouseFactory.GetListByPaging(strWhere, currentpage, pagesize, ref recordcount);//当前页数据
            rptList.DataBind();
            // {0} is left as the page-number placeholder, and the active filters follow so each
            // page link keeps them; area 3 with price rank 2 gives
            // "hiringlist.aspx?p={0}&areaid=3&pr=2".
            string pageUrl = "hiringlist.aspx?p={0}";
            if (areaid > 0)
                pageUrl += "&areaid=" + areaid;
            if (cid > 0)
                pageUrl += "&cid=" + cid;
            if (pr > 0)
                pageUrl += "&pr=" + pr;
            ltlPager.Text = Utils.BuildPager(recordcount, pagesize, currentpage, pageUrl);

        }

        /// <summary>
        /// Each link carries only pr, so choosing a price range clears any area or class filter.
        /// </summary>
        public string OutputPriceRankHtml()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder("");
            List<PriceRank> list = PriceRank.GetRentalPriceRanks();
            foreach (PriceRank rank in list)
            {
                sb.Append(string.Format("<a href='hiringlist.aspx?pr={0}'>{1}</a> ", rank.RankId, rank.RankDesc));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Builds one link per area row from its aid and name columns; each link sets only areaid.
        /// </summary>
        public string OutputAreaListHtml()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder("");
            System.Data.DataTable dt = AreaFactory.GetAll();
            foreach (System.Data.DataRow row in dt.Rows)
            {
                sb.Append(string.Format("<a href='hiringlist.aspx?areaid={0}'>{1}</a> ", row["aid"].ToString(), row["name"].ToString()));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Same pattern for house classes, passing the class id as cid, which LoadListData maps to
        /// the classid column.
        /// </summary>
        public string OutputHouseClassHtml()
        {

            System.Text.StringBuilder sb = new System.Text.StringBuilder("");
            System.Data.DataTable dt = HouseClassFactory.GetAll();
            foreach (System.Data.DataRow row in dt.Rows)
            {
                sb.Append(string.Format("<a href='hiringlist.aspx?cid={0}'>{1}</a> ", row["cid"].ToString(), row["name"].ToString()));
            }
            return sb.ToString();
        }

    }
}
