/*
 * Admin dashboard that checks for an administrator and then loads site statistics, house
 * statistics and server information on the first request. The results are exposed as public
 * properties for the markup to read. On postbacks these properties stay null, because they are set
 * only when IsPostBack is false.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraleBex.Core.Business;
using BraleBex.Core.Model;
using BraleBex.Core.Factory;
using BraleBex.Core.Common;

namespace BraleBex.Web.backend
{
    public class main : System.Web.UI.Page
    {
        private SiteStat _SiteStatInfo = null;
        private HouseStat _HouseStatInfo = null;
        private ServerInfo _SiteServerInfo = null;

        public SiteStat SiteStatInfo
        {
            get { return _SiteStatInfo; }
            set { _SiteStatInfo = value; }
        }

        public HouseStat HouseStatInfo
        {
            get { return _HouseStatInfo; }
            set { _HouseStatInfo = value; }
        }

        public ServerInfo SiteServerInfo
        {
            get 
            {
                return _SiteServerInfo;
            }
            set
            {
                _SiteServerInfo = value;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            Security.CheckAdministerAndRedirect();

            if(!this.Page.IsPostBack)
            {
                // Plain fields are not kept in view state, so all three values are fetched again
                // on every fresh GET.
                SiteStatInfo = SiteStatFactory.GetSiteStat();
                HouseStatInfo = HouseStatFactory.GetHouseStat();
                SiteServerInfo = new ServerInfo();
            }
        }
    }
}
