/*
 * Member navigation control that shows the agent section, the broker section or both, depending on
 * the logged-in member's flags.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraleBex.Core.Business;
using BraleBex.Core.Factory;
using BraleBex.Core.Model;
using BraleBex.Core.Common;


namespace BraleBex.Web.member
{
    public class membernav : System.Web.UI.UserControl
    {
        protected PlaceHolder phAgentNav;
        protected PlaceHolder phBrokerNav;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                LoginMember loginmember = Security.Check();
                // The agent links need both the IsAgent flag and an existing agent record for the
                // uid.
                if (loginmember.IsAgent)
                {
                    Agent agent = AgentFactory.GetAgentByUid(loginmember.uid);
                    if (agent != null) phAgentNav.Visible = true;
                }

                // The broker links depend only on the flag. Visible is kept in view state, so
                // settings made here on the first request carry over to postbacks.
                if (loginmember.IsBroker)
                    phBrokerNav.Visible = true;
            }
        }
    }
}
