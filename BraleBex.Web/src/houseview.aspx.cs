/*
 * Public detail page for one house listing chosen by hid. On the first request it counts a view,
 * converts the UBB detail to HTML and prefixes the zone with the city name if it is missing. It
 * then loads the owner member, the photos when the listing is flagged as having them, and either
 * the agent record or, failing that, the broker record, and exposes all of them as properties for
 * the markup. An owner with usertype 2 also gets an agent view counted, deduplicated per session
 * by remembering the last agent uid viewed. A missing or unknown hid produces a script that closes
 * the window.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraleBex.Core.Business;
using BraleBex.Core.Model;
using BraleBex.Core.Common;
using BraleBex.Core.Factory;

namespace BraleBex.Web
{
    public partial class houseview : System.Web.UI.Page
    {
        private House _HouseInfo = null;

        private Member _MemberInfo = null;

        private Agent _AgentInfo = null;

        private Broker _Broker = null;

        /// <summary>
        /// Starts empty so the markup can iterate it when the listing has no photos.
        /// </summary>
        private List<HousePhoto> _housePhotos = new List<HousePhoto>();

        protected void Page_Load(object sender, EventArgs e)
        {

            if (!this.Page.IsPostBack)
            {
                int hid = HYRequest.GetQueryInt("hid", 0);

                if (hid > 0)
                {
                    House house = HouseFactory.GetHouseByHid(hid);
                    if (house != null)
                    {
                        //更新浏览次数
                        HouseFactory.UpdateViews(hid);

                        // Changes only the loaded object, after the views update; no update call
                        // follows, so the stored detail keeps its UBB form.
                        house.detail = UBBHelper.UBBToHTMLAndRemoveUBB(house.detail);

                        //是否加“河源”两字
                        if (house.zone.IndexOf("河源") < 0)
                        {
                            // Added only when the zone does not already contain the city name
                            // anywhere; for example, zone X becomes 河源X.
                            house.zone = "河源" + house.zone;
                        }

                        HouseInfo = house;

                        MemberInfo = MemberFactory.GetMemberByUid(house.uid);

                        if (HouseInfo.isphoto) HousePhotos = HousePhotoFactory.GetHousePhotosByHid(hid);

                        //中介。
                        AgentInfo = AgentFactory.GetAgentByUid(house.uid);

                        // A uid that has an agent record never gets a broker lookup, so BrokerInfo
                        // stays null for agents.
                        if (AgentInfo == null)
                        {
                            //非中介
                            BrokerInfo = BrokerFactory.GetBrokerByUid(house.uid);
                        }


                        //非中介不记录统计数
                        if (MemberInfo.usertype == 2 )
                        {
                            //当第二次访问同一个会员房源时，访问统计不增加 
                            if (Session["agent_views_uid"] == null || (Session["agent_views_uid"] != null && (int)Session["agent_views_uid"] != house.uid))
                            {
                                // Only the last viewed agent uid is remembered. Repeated views of
                                // the same agent's listings count once, but alternating between
                                // two agents counts every switch.
                                AgentFactory.UpdateViews(house.uid);
                            }
                            // Stored even when no count was made, which keeps the remembered uid
                            // current.
                            Session["agent_views_uid"] = house.uid;
                        }

                    }
                    else
                    {
                        // Uses the same script key as the else-branch below; only one of the two
                        // registers per request.
                        this.ClientScript.RegisterStartupScript(this.GetType(), "AddEditTips", "<script language=\"javascript\">alert('此房源信息不存在，可能被删除了！');window.close();</script>");
                    }
                }
                else
                {
                    this.ClientScript.RegisterStartupScript(this.GetType(), "AddEditTips", "<script language=\"javascript\">window.close();</script>");
                }
            }


        }


        public House HouseInfo
        {
            get { return _HouseInfo; }
            set { _HouseInfo = value; }
        }

        public Member MemberInfo
        {
            get { return _MemberInfo; }
            set { _MemberInfo = value; }
        }

        public Agent AgentInfo
        {
            get { return _AgentInfo; }
            set { _AgentInfo = value; }
        }

        public Broker BrokerInfo
        {
            get { return _Broker; }
            set { _Broker = value; }
        }

        public List<HousePhoto> HousePhotos
        {
            get { return _housePhotos; }
            set { _housePhotos = value; }
        }

    }
}
