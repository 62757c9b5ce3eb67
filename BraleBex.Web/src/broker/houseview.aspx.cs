/*
 * Public page that shows one house listing under a broker identified by the "u" query value. On
 * the first GET it resolves the broker's uid and leaves the site if none is found. It then loads
 * the broker and converts the resume markup to HTML, and loads the house from "hid", going back to
 * the broker's site if the house is missing. Finally it converts the house detail, increments its
 * view count, and loads photos only when the house is flagged as having them. The results are
 * exposed through public properties for the markup to read.
 */
using System;
using System.Web;
using System.Collections.Generic;
using BraleBex.Core.Factory;
using BraleBex.Core.Model;
using BraleBex.Core.Common;
using BraleBex.Web;

namespace BraleBex.Web.broker
{
    public partial class houseview : System.Web.UI.Page
    {
        private Broker _brokerInfo = null;
        private House _houseInfo = null;
        /// <summary>
        /// Starts as an empty list, so a house without photos exposes an empty list rather than
        /// null.
        /// </summary>
        private List<HousePhoto> _housePhotos = new List<HousePhoto>();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                string domainchar = HYRequest.GetQueryString("u");
                int uid = BrokerFactory.GetUidByDomainchar(domainchar);
                // A uid of 0 is treated as "no broker for this value".
                if (uid == 0)
                {
                    Response.Redirect("http://www.househub.example");
                    Response.End();
                }
                else
                {
                    BrokerInfo = BrokerFactory.GetBrokerByUid(uid);
                    // The converted text replaces the resume on the loaded broker object itself.
                    BrokerInfo.resume = UBBHelper.UBBToHTMLAndRemoveUBB(BrokerInfo.resume);
                    // Missing or non-integer "hid" yields 0.
                    int hid = HYRequest.GetQueryInt("hid", 0);
                    House house = HouseFactory.GetHouseByHid(hid);
                    if (house == null)
                    {
                        Response.Redirect("http://" + domainchar + ".househub.example");
                        Response.End();
                    }
                    else
                    {
                        house.detail = UBBHelper.UBBToHTMLAndRemoveUBB(house.detail);
                        HouseInfo = house;
                        // Views are counted only on non-postback loads that found both a broker
                        // and a house.
                        HouseFactory.UpdateViews(hid);
                        if (HouseInfo.isphoto)
                            HousePhotos = HousePhotoFactory.GetHousePhotosByHid(hid);

                    }
                }
            }
        }

        public Broker BrokerInfo
        {
            get
            {
                return _brokerInfo;
            }
            set
            {
                _brokerInfo = value;
            }
        }

        public House HouseInfo
        {
            get
            {
                return _houseInfo;
            }
            set
            {
                _houseInfo = value;
            }
        }

        public List<HousePhoto> HousePhotos
        {
            get
            {
                return _housePhotos;
            }
            set
            {
                _housePhotos = value;
            }
        }
    }
}
