/*
 * Signs users in. Blank fields are rejected, and the credentials are checked through
 * Security.Login. On success the last visit is updated, and users of type 2 get a default agent
 * record on their first login. Then the user is sent to the member area. On failure the error from
 * Security.Login is shown in an alert and the browser is sent back to this page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using BraleBex.Core.Model;
using BraleBex.Core.Factory;
using BraleBex.Core.Business;
using BraleBex.Core.Common;

namespace BraleBex.Web
{
    public class login : System.Web.UI.Page
    {
        protected siteheader siteheader1;
        protected TextBox txtusername;
        protected RequiredFieldValidator rfvforusername;
        protected TextBox txtpassword;
        protected RequiredFieldValidator rfvforpassword;
        protected Button btnLogin;
        protected sitefooter sitefooter1;

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void btnLogin_Click(object sender, EventArgs e)
        {
            string username = txtusername.Text.Trim();
            string password = txtpassword.Text.Trim();
            // The check runs after trimming, so input made only of spaces also counts as empty.
            if (username == string.Empty || password == string.Empty)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "RegisterTips", "<script language=\"javascript\">alert('用户名或密码为空！');window.location='login.aspx';</script>");
                return;
            }

            //检查用户名和密码是否正确

            string errorMsg = string.Empty;
            // errorMsg is filled by ref and is only used when the login fails.
            if (Security.Login(username, password,ref errorMsg))
            {
                //更新最后登录时间
                MemberFactory.UpdateLastvisit(username);

                //如果是代理用户，添加代理数据记录
                Member memberInfo = MemberFactory.GetMemberByUsername(username);
                // Type 2 is the value register_agent assigns to new agent accounts.
                if (memberInfo.usertype == 2)
                {
                    // Creates the agent record only if none exists yet, so later logins of the
                    // same user add nothing.
                    Agent agentInfo = AgentFactory.GetAgentByUid(memberInfo.uid);
                    if (agentInfo == null)
                    {
                        agentInfo = new Agent();
                        // New agents start with fixed defaults; the name, email, phone and uid are
                        // copied from the member record.
                        agentInfo.areaid = 5;
                        agentInfo.areaname = "市区";
                        agentInfo.companyname = memberInfo.companyname;
                        agentInfo.datecreated = DateTime.Now;
                        agentInfo.dateupdated = memberInfo.datecreated;
                        agentInfo.email = memberInfo.email;
                        agentInfo.isauthenticated = false;
                        agentInfo.ischecked = true;
                        agentInfo.msn = string.Empty;
                        agentInfo.qq = string.Empty;
                        agentInfo.realname = memberInfo.realname;
                        agentInfo.rentalcount = 0;
                        agentInfo.score = 0;
                        agentInfo.sellcount = 0;
                        agentInfo.signature = string.Empty;
                        agentInfo.tel = memberInfo.tel;
                        agentInfo.views = 2;
                        agentInfo.uid = memberInfo.uid;

                        //添加代理
                        AgentFactory.AddAgent(agentInfo);
                        // Runs right after the record is added so its rental and sale counters are
                        // filled for this uid.
                        AgentFactory.UpdateRentalCount(agentInfo.uid);
                        AgentFactory.UpdateSellCount(agentInfo.uid);
                    }
                }

                // Response.Redirect ends the response here, so nothing after the if/else runs on
                // success.
                Response.Redirect("/member/");
            }
            else
            {
                // Shows the reason from Security.Login, then reloads the login page.
                ClientScript.RegisterStartupScript(this.GetType(), "RegisterTips", "<script language=\"javascript\">alert('"+errorMsg+"');window.location='login.aspx';</script>");
                return;
            }
        }
    }
}
