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

        private List<HousePhoto> _housePhotos = new List<HousePhoto>();

        protected void Page_Load(object sender, EventArgs e)
        {

            if (!this.Page.IsPostBack)
            {
                int hid = HYRequest.GetQueryInt("hid", 0);

                if (hid > 0)
                {
                    House htInfo = HouseFactory.GetHouseByHid(hid);
                    if (htInfo != null)
                    {
                        //更新浏览次数
                        HouseFactory.UpdateViews(hid);

                        htInfo.detail = UBBHelper.UBBToHTMLAndRemoveUBB(htInfo.detail);

                        //是否加“河源”两字
                        if (htInfo.zone.IndexOf("河源") < 0)
                        {
                            htInfo.zone = "河源" + htInfo.zone;
                        }

                        HouseInfo = htInfo;

                        MemberInfo = MemberFactory.GetMemberByUid(htInfo.uid);

                        if (HouseInfo.isphoto) HousePhotos = HousePhotoFactory.GetHousePhotosByHid(hid);

                        //中介。
                        Agent agentInfo = AgentFactory.GetAgentByUid(htInfo.uid);
                        AgentInfo = agentInfo;

                        if (AgentInfo == null)
                        {
                            //非中介
                            BrokerInfo = BrokerFactory.GetBrokerByUid(htInfo.uid);
                        }


                        //非中介不记录统计数
                        if (MemberInfo.usertype == 2 )
                        {
                            //当第二次访问同一个会员房源时，访问统计不增加 
                            if (Session["agent_views_uid"] == null || (Session["agent_views_uid"] != null && (int)Session["agent_views_uid"] != htInfo.uid))
                            {
                                AgentFactory.UpdateViews(htInfo.uid);
                            }
                            Session["agent_views_uid"] = htInfo.uid;
                        }

                    }
                    else
                    {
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
