/*
 * Public listing of "buy" requests (requesttype=2), filtered by area, property class and price
 * band from the query string, 15 per page. LoadListData builds a filter fragment and a page-URL
 * template from the same three values, so pager links keep the active filters. The three Output
 * methods render the filter link bars for the markup. Each link sets only its own filter.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraleBex.Core.Model;
using System.Text;
using BraleBex.Core.Factory;
using BraleBex.Core.Business;
using BraleBex.Core.Common;
using System.Collections.Generic;

namespace BraleBex.Web
{
    public partial class buylist : System.Web.UI.Page
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                LoadListData();
            }
        }

        /// <summary>
        /// 加载列表数据
        /// </summary>
        private void LoadListData()
        {
            // Each value defaults to 0, which means "do not filter on this".
            int areaid = HYRequest.GetQueryInt("areaid", 0);
            int pricerank = HYRequest.GetQueryInt("pr", 0);
            int classid = HYRequest.GetQueryInt("cid", 0);
            // Every clause starts with " and ", the same shape the member request list passes to
            // the same factory method.
            string where = " and requesttype=2";
            if (areaid > 0) where += " and areaid=" + areaid;
            if (classid > 0) where += " and classid=" + classid;

            //-计算价格区间----
            if (pricerank > 0)
            {
                // An unknown rank id gives null, and the price clause is then dropped. For a range
                // of 500 to 1000, the clause is " and (sellmoney >= 500 and sellmoney <= 1000)",
                // with both bounds inclusive.
                var rankInfo = PriceRank.GetSellRankDetail(pricerank);
                if (rankInfo != null)
                {
                    where += " and (sellmoney >= " + rankInfo.MinPrice + " and sellmoney <= " + rankInfo.MaxPrice + ")";
                }
            }
            int pageSize =15;
            // Page numbers come from "p" and start at 1 when absent.
            int pageIndex = HYRequest.GetQueryInt("p", 1);
            int recordCount = 0;

            rptList.DataSource = RequestHouseFactory.GetListByPaging(where, pageIndex, pageSize, ref recordCount);
            rptList.DataBind();

            // {0} stays in the template for the page number. With areaid=5 and pr=2 the template
            // becomes "buylist.aspx?p={0}&areaid=5&pr=2".
            string pageUrl = "buylist.aspx?p={0}";
            if (areaid > 0) pageUrl += "&areaid=" + areaid;
            if (classid > 0) pageUrl += "&cid=" + classid;
            if (pricerank > 0) pageUrl += "&pr=" + pricerank;

            ltlPager.Text = Utils.BuildPager(recordCount, pageSize, pageIndex, pageUrl);
        }

        /// <summary>
        /// 价格范围 
        /// </summary>
        public string OutputPriceRankHtml()
        {
            StringBuilder builder = new StringBuilder("");
            // Uses the same sell price ranks that GetSellRankDetail resolves in LoadListData.
            List<PriceRank> prList = PriceRank.GetSellPriceRanks();
            foreach (PriceRank pr in prList)
            {
                // The link carries only pr, so picking a price band drops any area or class
                // filter.
                builder.Append(String.Format("<a href='buylist.aspx?pr={0}'>{1}</a> ", pr.RankId,pr.RankDesc));
            }
            return builder.ToString();
        }

        /// <summary>
        /// 区域列表
        /// </summary>
        public string OutputAreaListHtml()
        {
            StringBuilder builder = new StringBuilder("");
            DataTable dt = AreaFactory.GetAll();
            foreach (DataRow dr in dt.Rows)
            {
                // Reads the "aid" and "name" columns of each area row.
                builder.Append(String.Format("<a href='buylist.aspx?areaid={0}'>{1}</a> ", dr["aid"].ToString(), dr["name"].ToString()));
            }
            return builder.ToString();
        }

        /// <summary>
        /// 物业类型列表
        /// </summary> 
        public string OutputHouseClassHtml()
        {
            StringBuilder builder = new StringBuilder("");
            DataTable dt = HouseClassFactory.GetAll();
            foreach (DataRow dr in dt.Rows)
            {
                // Reads the "cid" and "name" columns of each class row.
                builder.Append(String.Format("<a href='buylist.aspx?cid={0}'>{1}</a> ", dr["cid"].ToString(), dr["name"].ToString()));
            }
            return builder.ToString();
        }
    }
}
