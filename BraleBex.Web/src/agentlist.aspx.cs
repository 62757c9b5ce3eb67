/*
 * Builds the agent directory page: a paged list of six agents per page, plus two side lists
 * holding the first page of eight articles from categories 4 and 5. The markup calls
 * GetLatestHouseList and GetMemberAvatar for each agent row, so every row runs its own house query
 * and member query.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraleBex.Core.Model;
using BraleBex.Core.Common;
using BraleBex.Core.Factory;

namespace BraleBex.Web
{
    public class agentlist : System.Web.UI.Page
    {
        protected siteheader siteheader1;
        protected System.Web.UI.WebControls.Repeater rptBuyArticleList;
        protected System.Web.UI.WebControls.Repeater rptRentalArticleList;
        protected System.Web.UI.WebControls.Repeater rptAgentList;
        protected System.Web.UI.WebControls.Literal ltlPager;
        protected sitefooter sitefooter1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                LoadListData();
                int total = 0;
                // total is shared by both article queries and never read afterwards. Only the
                // first page of eight is shown.
                this.rptBuyArticleList.DataSource = ArticleFactory.GetListByPaging(" and cid=4", 1, 8, ref total);
                this.rptBuyArticleList.DataBind();

                this.rptRentalArticleList.DataSource = ArticleFactory.GetListByPaging(" and cid=5", 1, 8, ref total);
                this.rptRentalArticleList.DataBind();
            }
        }


        private void LoadListData()
        {
            int pagesize = 6;
            int page = HYRequest.GetQueryInt("p", 1);
            int total = 0;
            // Only agents with ischecked set and at least one sell or rental listing appear.
            // dateupdated is passed to the factory as the ordering column.
            string condition = " and ischecked=1 and (sellcount+rentalcount) > 0 ";
            rptAgentList.DataSource = AgentFactory.GetListByPaging(condition, "dateupdated", page, pagesize, ref total);
            rptAgentList.DataBind();
            string pageurl = "agentlist.aspx?p={0}";

            ltlPager.Text = Utils.BuildPager(total, pagesize, page, pageurl);
        }

        /// <summary>
        /// Returns raw HTML for up to four of an agent's houses, with text fields HTML-encoded.
        /// sourcetype 1 uses the rent icon and the rentmoney figure with 元; other values use the
        /// sale figure with 万. A zero price shows 面议 instead. For example, rentmoney 1500 gives
        /// "1500元".
        /// </summary>
        public string GetLatestHouseList(int uid)
        {
            int total = 0;
            var list = HouseFactory.GetListByPaging(" and uid=" + uid, 1, 4, ref total);
            string output = string.Empty;
            foreach (House m in list)
            {
                output += "<li> <img src='/images/"+(m.sourcetype==1?"iconzu":"iconsou")+".gif' width='16' height='16' />["+HttpUtility.HtmlEncode(m.houseclass)+"]"+HttpUtility.HtmlEncode(m.title)+"<p><a href='" + HttpUtility.HtmlAttributeEncode(m.viewurl) + "' target='_blank'>" + (string.IsNullOrEmpty(m.zone) ? "" : "【"+HttpUtility.HtmlEncode(m.zone)+"】") + " " + m.buildingarea + "㎡ " + HttpUtility.HtmlEncode(m.roomtypedesc) + " " + (m.sourcetype == 1 ? (m.rentmoney == 0 ? "面议" : m.rentmoney + "元") : (m.sellmoney == 0 ? "面议" : m.sellmoney + "万"))+"</a></p></li>";
            }
            return output;

        }

        /// <summary>
        /// Returns the member's avatar path, or nophoto.gif when the stored avatar is an empty
        /// string.
        /// </summary>
        public string GetMemberAvatar(int uid)
        {
            Member m = MemberFactory.GetMemberByUid(uid);
            if (m.avatar == string.Empty)return "nophoto.gif";
            return m.avatar;

        }
    }
}
