/*
 * Lets a logged-in member edit their real name, phone and e-mail. First load fills the form from
 * the stored member. Saving writes the fields back and, for user type 2, copies the same three
 * values into the matching agent record. The page then redirects to a result page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraleBex.Core;
using BraleBex.Core.Business;
using BraleBex.Core.Common;
using BraleBex.Core.Factory;
using BraleBex.Core.Model;

namespace BraleBex.Web.member
{
    public class profile : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected siteheader siteheader1;
        protected membernav membernav1;
        protected Label lblusername;
        protected TextBox txtrealname;
        protected TextBox txttel;
        protected TextBox txtemail;
        protected PlaceHolder phAgent;
        protected TextBox txtcompanyname;
        protected TextBox txtcompanyaddress;
        protected TextBox txtcompanytel;
        protected Button btnPost;
        protected sitefooter sitefooter1;

        protected void Page_Load(object sender, EventArgs e)
        {
            LoginMember loginModel = Security.Check();
            if (loginModel == null)
            {
                Response.Redirect("/login.aspx");
            }
            if (!Page.IsPostBack)
            {
                Member member = MemberFactory.GetMemberByUid(loginModel.uid);
                lblusername.Text = member.username;
                txtemail.Text = member.email;
                txtrealname.Text = member.realname;
                txttel.Text = member.tel;
            }
        }
        protected void btnPost_Click(object sender, EventArgs e)
        {
            LoginMember loginMember = Security.Check();
            // The member is fetched again so fields not on the form keep their stored values.
            // Page_Load has already redirected anyone without a login.
            Member member = MemberFactory.GetMemberByUid(loginMember.uid);
            member.realname = txtrealname.Text.Trim();
            member.tel = txttel.Text.Trim();
            member.email = txtemail.Text.Trim();
            // The member is saved before the agent copy, and the agent fields are taken from the
            // member object just updated.
            MemberFactory.UpdateMember(member);
            //更新经纪人资料
            if (member.usertype == 2)
            {
                // A type-2 member with no agent record is skipped without error, and the redirect
                // still follows.
                Agent agentinfo = AgentFactory.GetAgentByUid(member.uid);
                if (agentinfo != null)
                {
                    agentinfo.realname = member.realname;
                    agentinfo.tel = member.tel;
                    agentinfo.email = member.email;
                    AgentFactory.UpdateAgent(agentinfo);
                }
            }
            Response.Redirect("opresult.aspx?t=profile");
        }
    }
}
