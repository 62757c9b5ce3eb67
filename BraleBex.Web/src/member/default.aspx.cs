/*
 * Member home page. It shows the logged-in username with a role label, exposes member statistics
 * to the markup, and adds a tip for the member's role. Anonymous users are redirected to login.
 * Agents see either their shop address or an invitation to open a shop, along with the contact
 * tip. Broker members see their broker shop address.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraleBex.Core.Model;
using BraleBex.Core.Factory;
using BraleBex.Core.Business;

namespace BraleBex.Web.member
{
    public class _default : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected siteheader siteheader1;
        protected membernav membernav1;
        protected System.Web.UI.WebControls.Literal ltlusername;
        protected System.Web.UI.WebControls.Label lblTips;
        protected System.Web.UI.WebControls.Literal ltlcontacttips;
        protected sitefooter sitefooter1;

        private MemberStat _MemberStatInfo = null;
        /// <summary>
        /// 会员统计数据
        /// </summary>
        public MemberStat MemberStatInfo
        {
            get
            {

                return _MemberStatInfo;
            }
            set
            {
                _MemberStatInfo = value;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {

            LoginMember login = Security.Check();
            if (login == null)
            {
                Response.Redirect("/login.aspx");
            }
            else
            {
                // The usertype number becomes a label. For example, usertype 2 gives
                // "username(房产经纪人)".
                this.ltlusername.Text = login.username + "(" + this.TransferUserTypeDesc(login.usertype.ToString()) + ")";
                // Loaded on every request, postbacks included, so the statistics in the markup
                // stay current.
                MemberStatInfo = MemberStatFactory.GetMemberStat(login.uid);
            }


            // Redirect ends the request for anonymous users, so login is non-null inside this
            // block.
            if (!Page.IsPostBack)
            {
                if (login.IsAgent)
                {
                    Agent ag = AgentFactory.GetAgentByUid(login.uid);
                    if (ag != null)
                    {
                        this.lblTips.Text = "您的网店地址：<a href='/agent/?uid=" + ag.uid + "' target='_blank' >http://www.housesite.example/agent/?uid=" + ag.uid + "</a>";
                    }
                    else
                    {
                        // Agents without a shop record get a link to agentshopregister.aspx
                        // instead of a shop address.
                        this.lblTips.Text = "<a href='agentshopregister.aspx' style='color:Red;'>欢迎开通经纪人网上店铺，更好展示您的房源，吸引更多准客户，免费的哦，点此申请开通</a>";
                    }
                    this.ltlcontacttips.Visible = true;
                }
                else if (login.IsBroker)
                {
                    Broker broker = BrokerFactory.GetBrokerByUid(login.uid);
                    this.lblTips.Text = "尊贵的房产中介企业会员，您的网店地址：<a href='/broker/?uid=" + broker.uid + "' target='_blank' >http://www.housesite.example/broker/?uid=" + broker.uid + "</a>";
                }
            }

        }

        /// <summary>
        /// Maps the numeric user type, passed as a string, to its display label. Any value other
        /// than 1, 2, 3 or 9 yields an empty string.
        /// </summary>
        public string TransferUserTypeDesc(string usertype)
        {
            switch (usertype)
            {
                case "1": return "个人会员";
                case "2": return "房产经纪人";
                case "3": return "房产中介企业会员";
                case "9": return "管理员";
            }
            return string.Empty;
        }
    }
}
