/*
 * Shows a public listing page for one agent, chosen by the uid query value. On the first request,
 * Page_Load sends the visitor to the site home unless both a member record and an agent record
 * exist for that uid. It then stores both records in MemberInfo and AgentInfo for the markup,
 * binds a paged house list filtered by the optional t value, and adds to the agent's view count.
 * The session keeps the last uid viewed, so reloading the same agent does not count twice.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraleBex.Core.Common;
using BraleBex.Core.Model;
using BraleBex.Core.Business;
using BraleBex.Core.Factory;

namespace BraleBex.Web.agent
{
    public class _default : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected siteheader siteheader1;
        protected System.Web.UI.WebControls.Literal ltlHouseTypetips;
        protected System.Web.UI.WebControls.Repeater rptHouseList;
        protected System.Web.UI.WebControls.Literal ltlPager;
        protected sitefooter sitefooter1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                int uid = HYRequest.GetInt("uid", 0);
                // Redirect(string) ends the request, so a uid of 0 never reaches the lookups
                // below.
                if (uid == 0) { Response.Redirect("/default.aspx"); Response.End(); }

                Member member = MemberFactory.GetMemberByUid(uid);
                if (member == null) { Response.Redirect("/default.aspx"); Response.End(); }

                Agent agentInfo = AgentFactory.GetAgentByUid(uid);
                if (agentInfo == null) { Response.Redirect("/default.aspx"); Response.End(); }
                this.MemberInfo = member;
                this.AgentInfo = agentInfo;
                this.LoadListData();

                // A view is counted only when the last uid seen in this session differs. For
                // example, viewing 7 and then 7 again counts once, while 7, 9, 7 counts three
                // times.
                if (Session["agent_views_uid"] == null || ((Session["agent_views_uid"] != null) && (int)Session["agent_views_uid"] != uid))
                {
                    AgentFactory.UpdateViews(uid);
                }

                Session["agent_views_uid"] = uid;
            }
        }

        private Member _MemberInfo = null;
        public Member MemberInfo
        {
            get
            {
                return _MemberInfo;
            }
            set
            {
                _MemberInfo = value;
            }
        }

        private Agent _AgentInfo = null;
        public Agent AgentInfo
        {
            get
            {
                return _AgentInfo;
            }
            set
            {
                _AgentInfo = value;
            }
        }
        /// <summary>
        /// Builds a filter fragment for this member's houses. A t of "sell" adds sourcetype=2,
        /// "rental" adds sourcetype=1, and any other value lists both. The same t is carried into
        /// the pager URL and sets the heading text.
        /// </summary>
        private void LoadListData()
        {
            string t = HYRequest.GetString("t").Trim().ToLower();

            string condition = " and uid=" + this.MemberInfo.uid;

            if (t == "sell")
            {
                condition += " and sourcetype=2";
            }
            else if (t == "rental")
            {
                condition += " and sourcetype=1";
            }


            int pagesize = 15;
            int page = HYRequest.GetQueryInt("p", 1);
            int total = 0;
            // total is filled by reference with the full match count, which BuildPager needs to
            // size the pager. The page number p defaults to 1.
            rptHouseList.DataSource = HouseFactory.GetListByPaging(condition, page, pagesize, ref total);
            rptHouseList.DataBind();
            // {0} marks where the page number goes. uid is kept so that pager links stay on this
            // agent.
            string pageurl = "?p={0}&uid=" + this.MemberInfo.uid;
            if (t == "sell") { pageurl += "&t=sell";  this.ltlHouseTypetips.Text="出售房源"; }
            else if (t == "rental") { pageurl += "&t=rental"; this.ltlHouseTypetips.Text = "出租房源"; }
            ltlPager.Text = Utils.BuildPager(total, pagesize, page, pageurl);
        }


        /// <summary>
        /// Returns the active CSS class when nav equals the current t value (trimmed and
        /// lower-cased), and the inactive class otherwise. The markup uses this to highlight the
        /// current tab.
        /// </summary>
        public string getnavclassname(string nav)
        {
            string t = HYRequest.GetString("t").Trim().ToLower();
            if (nav == t)
                return "renjjlisti";
            else
                return "renjjlistis";

        }

    }
}
