/*
 * Edits one broker's storefront together with its member account, both found by the uid request
 * value. On first load LoadPageData copies the member and broker fields into the form. On save,
 * btnSave_Click reloads both records by the same uid and overwrites them from the form. It then
 * extends the service period, writes the member and then the broker, and sends the browser to
 * brokerlist.aspx. The administrator check runs before anything else on every request.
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
using BraleBex.Core.Model;

namespace BraleBex.Web.backend
{
    public partial class brokeredit : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Security.CheckAdministerAndRedirect();

            // Filling the form only on first load keeps the administrator's edits from being
            // overwritten by stored values when the save button posts back.
            if (!this.Page.IsPostBack)
            {
                LoadPageData();
            }
        }

        //加载页面的数据
        private void LoadPageData()
        {
            int uid = HYRequest.GetInt("uid", 0);
            Member item = MemberFactory.GetMemberByUid(uid);
            Broker broker = BrokerFactory.GetBrokerByUid(uid);

            this.lblusername.Text = item.username;

            this.txtemail.Text = item.email;
            this.txtrealname.Text = item.realname;

            this.txtdomainchar.Text = broker.domainchar;
            this.txtbrokername.Text = broker.brokername;
            this.txtincludepicpath.Text = broker.includepic;
            this.txttopadpath.Text = broker.topad;
            this.txtaddress.Text = broker.address;
            this.txttel.Text = broker.tel;
            this.txtqq.Text = broker.qq;
            this.txtannouncement.Text = broker.announcement;
            this.txtresume.Text = broker.resume;
            this.lblperioddate.Text = broker.perioddate.ToShortDateString();
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            if (!Page.IsValid) return;
            int uid = HYRequest.GetInt("uid", 0);
            Member item = MemberFactory.GetMemberByUid(uid);
            Broker broker = BrokerFactory.GetBrokerByUid(uid);

            item.email = this.txtemail.Text.Trim();
            item.realname = this.txtrealname.Text.Trim();
            // The password box is never filled by LoadPageData, so a blank box keeps the stored
            // value; any text replaces it with what Utils.MD5 returns for the trimmed input.
            string newPassword = this.txtpassword.Text.Trim();
            if (! string.IsNullOrEmpty(newPassword))
            {
                item.password = Utils.MD5(newPassword);
            }

            broker.domainchar = this.txtdomainchar.Text.Trim();
            broker.brokername = this.txtbrokername.Text.Trim();
            broker.includepic = this.txtincludepicpath.Text.Trim();
            broker.topad = this.txttopadpath.Text.Trim();
            broker.address = this.txtaddress.Text.Trim();
            broker.tel = this.txttel.Text.Trim();
            broker.qq = this.txtqq.Text.Trim();
            broker.announcement = this.txtannouncement.Text.Trim();
            broker.resume = this.txtresume.Text.Trim();
            //延续服务期
            broker.perioddate = broker.perioddate.AddMonths(int.Parse(this.txtperioddate.Text.Trim()));

            MemberFactory.UpdateMember(item);
            BrokerFactory.UpdateBroker(broker);

            ClientScript.RegisterStartupScript(this.GetType(), "RegisterTips", "<script language=\"javascript\">alert('成功修改房产中介网店！');window.location='brokerlist.aspx';</script>");
        }
    }
}
