/*
 * Agent-only member page. It sends anonymous visitors to the login page and non-agent members to
 * the member default page. Then, on the first request, it shows the username and stores uid for
 * the markup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraleBex.Core.Business;
using BraleBex.Core.Common;
using BraleBex.Core.Factory;

namespace BraleBex.Web.member
{
    public class agentshopregistertips : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected siteheader siteheader1;
        protected membernav membernav1;
        protected Literal ltlusername;
        protected sitefooter sitefooter1;

        private int _uid = 0;

        public int uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            LoginMember loginMember = Security.Check();
            if (loginMember == null)
            {
                Response.Redirect("/login.aspx");
                // Ending the response here means loginMember is non-null in the code below.
                Response.End();
            }

            if (loginMember != null && !loginMember.IsAgent)
            {
                // Redirect(url) ends the response, so a non-agent never reaches the postback
                // block.
                Response.Redirect("default.aspx");
            }

            if (!this.Page.IsPostBack)
            {
                ltlusername.Text = loginMember.username;
                // uid is exposed publicly for the markup and is set only on the first request.
                uid = loginMember.uid;
            }
        }
    }
}
