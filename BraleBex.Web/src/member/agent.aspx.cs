/*
 * Member page where an agent edits their shop details. Page_Load sends visitors who are not logged
 * in to the login page and non-agents to default.aspx, then on the first request fills the form
 * from the Agent record. Saving writes the form back to that record, copies name, phone and email
 * onto the member record, and redirects to opresult.aspx with t=agent.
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
    /// <summary>
    /// 经纪人店铺页
    /// </summary>
    public partial class agent : System.Web.UI.Page
    {
        /// <summary>
        /// 加载页面时执行. 
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            LoginMember loginMember = Security.Check();
            // Response.End stops the request here, so the code below never runs with a null
            // member.
            if (loginMember == null) { Response.Redirect("/login.aspx"); Response.End(); }

            if (loginMember != null && !loginMember.IsAgent) //非经纪人
            {
                Response.Redirect("default.aspx");
            }

            if (!Page.IsPostBack)
            {
                // Response.Redirect(string) ends the response, so a missing agent record never
                // reaches the field copies below.
                Core.Model.Agent ag = AgentFactory.GetAgentByUid(loginMember.uid);
                if (ag == null) Response.Redirect("default.aspx");
                lblusername.Text = loginMember.username;
                txtrealname.Text = ag.realname;
                txttel.Text = ag.tel;
                txtemail.Text = ag.email;
                txtqq.Text = ag.qq;
                txtmsn.Text = ag.msn;
                txtsignature.Text = ag.signature;
                txtcompanyname.Text = ag.companyname;
                ddlarea.DataSource = AreaFactory.GetAll();
                ddlarea.DataBind();
                // When no area item matches, FindByValue gives null and the resulting exception is
                // swallowed, leaving the list's default selection.
                try { ddlarea.Items.FindByValue(ag.areaid.ToString()).Selected = true; }
                catch
                { }
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            LoginMember loginMember = Security.Check();
            // The member and agent are read again on save rather than kept from the first load;
            // Page_Load's login and agent checks have already run earlier in the same postback.
            Core.Model.Agent ag = AgentFactory.GetAgentByUid(loginMember.uid);
            //更新经纪人表
            ag.areaid = int.Parse(ddlarea.SelectedItem.Value);
            ag.areaname = ddlarea.SelectedItem.Text;
            ag.companyname = txtcompanyname.Text.Trim();
            ag.email = txtemail.Text.Trim();
            ag.msn = txtmsn.Text.Trim();
            ag.qq = txtqq.Text.Trim();
            ag.realname = txtrealname.Text.Trim();
            ag.signature = txtsignature.Text.Trim();
            ag.tel = txttel.Text.Trim();
            AgentFactory.UpdateAgent(ag);
            //更新会员表
            Core.Model.Member mem = MemberFactory.GetMemberByUid(loginMember.uid);
            mem.realname = ag.realname;
            mem.tel = ag.tel;
            mem.email = ag.email;
            MemberFactory.UpdateMember(mem);

            // The value "agent" selects the shop-update message on the result page.
            Response.Redirect("opresult.aspx?t=agent");
        }
    }
}
