/*
 * Lets a logged-in agent member open an agent shop record. Page_Load sends anonymous users to
 * login and non-agent members to the member home. On the first view it also sends away members who
 * already have an agent record; otherwise it prefills the contact fields from the member record
 * and loads the area list. btnRegister_Click creates the agent with zeroed counters, updates its
 * sell and rental counts, copies the contact details back onto the member, and moves on to a
 * confirmation page.
 */
using System;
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


namespace BraleBex.Web.member
{
    public class agentshopregister : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected siteheader siteheader1;
        protected membernav membernav1;
        protected System.Web.UI.WebControls.Label lblusername;
        protected System.Web.UI.WebControls.TextBox txtrealname;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvforrealname;
        protected System.Web.UI.WebControls.TextBox txttel;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvfortel;
        protected System.Web.UI.WebControls.TextBox txtemail;
        protected System.Web.UI.WebControls.TextBox txtqq;
        protected System.Web.UI.WebControls.TextBox txtmsn;
        protected System.Web.UI.WebControls.TextBox txtsignature;
        protected System.Web.UI.WebControls.TextBox txtcompanyname;
        protected System.Web.UI.WebControls.DropDownList ddlarea;
        protected System.Web.UI.WebControls.Button btnRegister;
        protected sitefooter sitefooter1;

        protected void Page_Load(object sender, EventArgs e)
        {
            LoginMember login = Security.Check();
            if (login == null)
            {
                Response.Redirect("/login.aspx");
                Response.End();
            }
            // Only members flagged as agents may register a shop. Anonymous users never get this
            // far, because the redirect above ends the request.
            if (login != null && !login.IsAgent)
            {
                Response.Redirect("default.aspx");
            }


            if (!Page.IsPostBack)
            {
                Agent model = AgentFactory.GetAgentByUid(login.uid);
                if (model != null) Response.Redirect("default.aspx");
                Member member = MemberFactory.GetMemberByUid(login.uid);
                lblusername.Text = member.username;
                txtrealname.Text = member.realname;
                txttel.Text = member.tel;
                txtemail.Text = member.email;
                txtcompanyname.Text = member.companyname;
                ddlarea.DataSource = AreaFactory.GetAll();
                ddlarea.DataBind();
            }
        }

        protected void btnRegister_Click(object sender, EventArgs e)
        {
            LoginMember login = Security.Check();
            // The existing-shop check is repeated on click so that a second post cannot add
            // another agent row. The redirect ends the request before AddAgent runs.
            if (AgentFactory.GetAgentByUid(login.uid) != null) Response.Redirect("default.aspx");
            Agent model = new Agent();
            // The area id is taken from the selected item's value and the area name from its text.
            model.areaid= int.Parse(ddlarea.SelectedItem.Value);
            model.areaname = ddlarea.SelectedItem.Text;
            model.companyname = txtcompanyname.Text.Trim();
            model.datecreated = DateTime.Now;
            model.dateupdated = DateTime.Now;
            model.email = txtemail.Text.Trim();
            model.isauthenticated = false;
            // New shops start checked but not authenticated. With zero counts they would be left
            // out of agentlist, whose filter needs ischecked=1 and a positive sell plus rental
            // count.
            model.ischecked = true;
            model.msn = txtmsn.Text.Trim();
            model.qq = txtqq.Text.Trim();
            model.realname = txtrealname.Text.Trim();
            model.rentalcount = 0;
            model.score = 0;
            model.sellcount = 0;
            model.signature = txtsignature.Text.Trim();
            model.tel = txttel.Text.Trim();
            model.views = 0;
            model.uid = login.uid;
            AgentFactory.AddAgent(model);
            // Called after AddAgent, so an agent row exists for this uid when its counts are
            // updated.
            AgentFactory.UpdateRentalCount(model.uid);
            AgentFactory.UpdateSellCount(model.uid);

            // The member's realname, tel and email are overwritten with the values just entered,
            // so both records hold the same contact details.
            Member member = MemberFactory.GetMemberByUid(login.uid);
            member.realname = model.realname;
            member.tel = model.tel;
            member.email = model.email;
            MemberFactory.UpdateMember(member);
            Response.Redirect("agentshopregistertips.aspx");
        }

      
    }
}
