/*
 * Site header control: on first load it shows either the signed-in greeting or the login area, and
 * it hides the top search on URLs containing /agent/. Its public builders return HTML option lists
 * for the search form (area, house class, room count, source type, price rank). Each list marks as
 * selected the entry matching the current request value. A further builder returns a script that
 * fills a priceRanks array with every rental and sale rank. Source type and price rank choose
 * rental or sale by whether the URL contains /rentallist.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraleBex.Core.Business;
using BraleBex.Core.Common;
using BraleBex.Core.Factory;
using System.Text;
using System.Collections.Generic;

namespace BraleBex.Web
{
    public partial class siteheader : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                // The two placeholders are set as a pair, so exactly one of the login and no-login
                // areas is visible.
                LoginMember member = Security.Check();
                if (member != null)
                {
                    this.phNoLoginArea.Visible = false;
                    this.phLoginArea.Visible = true;
                    this.lblHelloTips.Text = "欢迎您 " + member.username;
                }
                else
                {
                    this.phLoginArea.Visible = false;
                    this.phNoLoginArea.Visible = true;
                }

                try
                {
                    string url = HttpContext.Current.Request.Url.ToString().ToLower();
                    // A full URL starts with its scheme, so a match never sits at index 0 and > 0
                    // is enough; any failure reading the URL is swallowed and leaves the search
                    // area visible.
                    if (url.IndexOf("/agent/") > 0)
                    {
                        this.phTopSearchArea.Visible = false;
                    }
                }
                catch
                {
                }
            }
        }

        public string BuildAreaOptions()
        {
            int aid = HYRequest.GetInt("areaid", 0);

            StringBuilder strOption = new StringBuilder("");
            DataTable dt = AreaFactory.GetAll();
            foreach (DataRow dr in dt.Rows)
            {
                // Each row's aid is parsed and compared with the requested areaid; when none
                // matches, no option carries selected and the browser shows the first.
                if (int.Parse(dr["aid"].ToString()) == aid)
                {
                    strOption.Append(string.Format("<option value='{0}' selected>{1}</option>", dr["aid"].ToString(), dr["name"].ToString()));
                }
                else
                {
                    strOption.Append(string.Format("<option value='{0}'>{1}</option>", dr["aid"].ToString(), dr["name"].ToString()));
                }
                strOption.Append("\r\n");
            }
            return strOption.ToString();
        }


        public string BuildHouseClassOptions()
        {
            int cid = HYRequest.GetInt("cid", 0);
            StringBuilder strOption = new StringBuilder("");
            DataTable dt = HouseClassFactory.GetAll();
            foreach (DataRow dr in dt.Rows)
            {
                // Same selection rule as the area list, keyed on cid.
                if (int.Parse(dr["cid"].ToString()) == cid)
                {
                    strOption.Append(string.Format("<option value='{0}' selected>{1}</option>", dr["cid"].ToString(), dr["name"].ToString()));
                }
                else
                {
                    strOption.Append(string.Format("<option value='{0}'>{1}</option>", dr["cid"].ToString(), dr["name"].ToString()));
                }
                strOption.Append("\r\n");
            }
            return strOption.ToString();
        }


        public string BuildRoomCountOptions()
        {
            int roomcount = HYRequest.GetInt("room", 0);
            StringBuilder strOption = new StringBuilder("");
            // Values run from 1 to 6, with 6 labelled 5室以上 to match rentallist's roomcount>5 rule;
            // room=2 yields "<option value='2' selected>2室</option>".
            for (int i = 1; i <= 6; i++)
            {
                if (i == roomcount)
                {
                    strOption.Append(string.Format("<option value='{0}' selected>{1}</option>", i.ToString(), i == 6 ? "5室以上" : i + "室"));
                }
                else
                {
                    strOption.Append(string.Format("<option value='{0}'>{1}</option>", i.ToString(), i == 6 ? "5室以上" : i + "室"));
                }
                strOption.Append("\r\n");
            }
            return strOption.ToString();
        }

        public string BuildSourcetypeOptions()
        {
            string url = HttpContext.Current.Request.Url.ToString().ToLower();

            StringBuilder strOption = new StringBuilder("");
            // Value 1 is rental and 2 is sale, matching rentallist's sourcetype=1; only the rental
            // list page preselects rental, and every other page preselects sale.
            if (url.IndexOf("/rentallist.aspx") > 0)
            {
                strOption.Append("<option value='1' selected>出租</option>");
                strOption.Append("<option value='2'>出售</option>");
            }
            else
            {
                strOption.Append("<option value='1'>出租</option>");
                strOption.Append("<option value='2' selected>出售</option>");
            }
            return strOption.ToString();
        }

        public string BuildPriceRankOptions()
        {
            string url = HttpContext.Current.Request.Url.ToString().ToLower();
            // Uses the same URL test as BuildSourcetypeOptions, so the price list agrees with the
            // preselected source type.
            if (url.IndexOf("/rentallist.aspx") > 0)
            {
                return BuildRentalPriceRankOptions();
            }
            return BuildSellPriceRankOptions();
        }

        public string BuildRentalPriceRankOptions()
        {
            int priceRankId = HYRequest.GetInt("pr", 0);
            StringBuilder strOption = new StringBuilder("");
            // These are the same rental ranks that rentallist offers as price links.
            List<PriceRank> items = PriceRank.GetRentalPriceRanks();
            foreach (PriceRank item in items)
            {

                // A pr value of 0, or one that isn't a rental rank, selects nothing.
                if (item.RankId == priceRankId)
                {
                    strOption.Append(string.Format("<option value='{0}' selected>{1}</option>", item.RankId, item.RankDesc));
                }
                else
                {
                    strOption.Append(string.Format("<option value='{0}'>{1}</option>", item.RankId, item.RankDesc));
                }
                strOption.Append("\r\n");
            }
            return strOption.ToString();
        }

        public string BuildSellPriceRankOptions()
        {
            int priceRankId = HYRequest.GetInt("pr", 0);
            StringBuilder strOption = new StringBuilder("");
            List<PriceRank> items = PriceRank.GetSellPriceRanks();
            foreach (PriceRank item in items)
            {

                // Same as the rental builder, but over the sale ranks.
                if (item.RankId == priceRankId)
                {
                    strOption.Append(string.Format("<option value='{0}' selected>{1}</option>", item.RankId, item.RankDesc));
                }
                else
                {
                    strOption.Append(string.Format("<option value='{0}'>{1}</option>", item.RankId, item.RankDesc));
                }
                strOption.Append("\r\n");
            }
            return strOption.ToString();
        }

        public string OutputPriceRankArrays()
        {
            StringBuilder strOption = new StringBuilder("");
            PriceRank item = null;

            //租赁条件 租金数组
            List<PriceRank> rentalRanks = PriceRank.GetRentalPriceRanks();
            // k runs on across both loops, so indexes stay contiguous: with 3 rental and 2 sale
            // ranks, entries 0–2 carry '1' and entries 3–4 carry '2'.
            int k = 0;
            for (int i = 0; i < rentalRanks.Count; i++)
            {
                item = rentalRanks[i];

                // Each entry is (description, source type, rank id); the method emits only
                // assignments and declares no priceRanks array.
                strOption.Append(string.Format("priceRanks[{2}] = new Array('{0}', '1', '{1}');", item.RankDesc, item.RankId, k));
                strOption.Append("\r\n");
                k++;
            }

            //出售条件 售价数组
            List<PriceRank> sellRanks = PriceRank.GetSellPriceRanks();
            for (int i = 0; i < sellRanks.Count; i++)
            {
                item = sellRanks[i];

                strOption.Append(string.Format("priceRanks[{2}] = new Array('{0}', '2', '{1}');", item.RankDesc, item.RankId, k));
                strOption.Append("\r\n");
                k++;
            }

            return strOption.ToString();
        }

        public string CurrentKeyword
        {
            get
            {
                // Decoded and trimmed like rentallist's keyword, but without its character
                // stripping.
                return Server.UrlDecode(HYRequest.GetQueryString("kw").Trim());
            }
        }

    }
}
