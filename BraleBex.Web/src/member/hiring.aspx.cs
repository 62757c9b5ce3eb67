/*
 * Member page for posting a request to rent a house. Page_Load sends visitors without a login to
 * the login page. On first load it fills the area and house-class lists and prefills the contact
 * name and phone from the member record. btnPost_Click builds a RequestHouse with requesttype 1,
 * saves it, and redirects to the result page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraleBex.Core.Business;
using BraleBex.Core.Factory;
using BraleBex.Core.Model;

namespace BraleBex.Web.member
{
    public partial class hiring : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            LoginMember loginmember = Security.Check();
            if (loginmember == null)
            {
                // Response.Redirect with only a URL ends the request, so the code below does not
                // run for a visitor without a login.
                Response.Redirect("/login.aspx");
            }

            if (!this.Page.IsPostBack)
            {
                LoadPageData();
            }
        }

        private void LoadPageData()
        {
            ddlarea.DataSource = AreaFactory.GetAll();
            ddlarea.DataBind();

            ddlhouseclass.DataSource = HouseClassFactory.GetAll();
            ddlhouseclass.DataBind();

            // Security.Check is called again here because Page_Load's result is held only in a
            // local variable.
            LoginMember loginmember = Security.Check();
            Member member = MemberFactory.GetMemberByUid(loginmember.uid);
            txtlinkman.Text = member.realname;
            txtlinktel.Text = member.tel;
        }

        protected void btnPost_Click(object sender, EventArgs e)
        {
            if (!Page.IsValid) return;
            LoginMember loginmember = Security.Check();

            RequestHouse rh = new RequestHouse();
            rh.address = txtaddress.Text.Trim();
            rh.areaid = int.Parse(ddlarea.SelectedItem.Value);
            rh.areaname = ddlarea.SelectedItem.Text;
            rh.classid = int.Parse(ddlhouseclass.SelectedItem.Value);
            rh.houseclass = ddlhouseclass.SelectedItem.Text;
            rh.datecreated = DateTime.Now;
            // The selected value is a number of months added to now. Example: value 3 makes the
            // request end three months after posting.
            rh.dateend = DateTime.Now.AddMonths(int.Parse(ddldateendlevel.SelectedItem.Value));
            rh.detail = txtdetail.Text.Trim();
            rh.linkman = txtlinkman.Text.Trim();
            rh.linktel = txtlinktel.Text.Trim();
            int rentmoney = 0;
            // An empty or non-numeric rent is stored as 0, because TryParse sets its output to 0
            // when parsing fails.
            int.TryParse(txtrentmoney.Text.Trim(), out rentmoney);
            rh.rentmoney = rentmoney;
            rh.requesttype = 1;
            rh.title = txttitle.Text.Trim();
            rh.uid = loginmember.uid;

            RequestHouseFactory.AddRequestHouse(rh);
        
            Response.Redirect("opresult.aspx?t=hiring");
        }
    }
}
