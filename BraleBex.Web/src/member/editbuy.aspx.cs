/*
 * Member page for editing one of the member's own "buy" requests, chosen by "hid". Page_Load
 * requires a login. The first GET binds the area and class lists and then fills the form from the
 * record. The post button reloads the record and repeats the ownership check. It then copies the
 * form back, restarts the validity period from now, saves, and redirects to the result page. A
 * missing or foreign record sends the member to the member home.
 */
using System;
using System.Web;
using BraleBex.Core.Business;
using BraleBex.Core.Factory;
using BraleBex.Core.Model;
using BraleBex.Core.Common;

namespace BraleBex.Web.member
{
    public partial class editbuy : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            LoginMember loginMember = Security.Check();
            if (loginMember == null)
            {
                // Response.Redirect ends the response by default, so nothing below runs for
                // anonymous visitors.
                Response.Redirect("/login.aspx");
            }
            if (!Page.IsPostBack)
            {
                LoadPageData();
            }
        }

        private void LoadPageData()
        {
            // Both lists are bound before the selections below, because FindByValue searches only
            // bound items.
            this.ddlarea.DataSource = AreaFactory.GetAll();
            this.ddlarea.DataBind();

            this.ddlhouseclass.DataSource = HouseClassFactory.GetAll();
            this.ddlhouseclass.DataBind();


            LoginMember loginMember = Security.Check();
            int hid = HYRequest.GetQueryInt("hid", 0);
            RequestHouse requestHouse = RequestHouseFactory.GetRequestHouseById(hid);

            // Ownership is checked by comparing the record's uid with the logged-in member's uid.
            if (requestHouse != null && requestHouse.uid == loginMember.uid)
            {
                this.txttitle.Text = requestHouse.title;
                // FindByValue returns null for an unknown id, and IndexOf(null) gives -1, which
                // leaves nothing selected.
                this.ddlarea.SelectedIndex = this.ddlarea.Items.IndexOf(this.ddlarea.Items.FindByValue(requestHouse.areaid.ToString()));
                this.txtaddress.Text = requestHouse.address;

                // An exception in any assignment here skips the rest silently, and the page still
                // renders with those fields empty.
                try
                {
                    // Converts the stored end date back to a month count. For example, 92 days
                    // gives 92/30 = 3.07, which rounds to 3. Spans under 15 days round to 0 and
                    // are raised to 1.
                    TimeSpan span = requestHouse.dateend - requestHouse.datecreated;
                    int dateendlevel = (int)Math.Round(span.Days / 30.0);
                    if (dateendlevel <= 0) dateendlevel = 1;
                    this.ddldateendlevel.SelectedIndex = this.ddldateendlevel.Items.IndexOf(this.ddldateendlevel.Items.FindByValue(dateendlevel.ToString()));
                    this.ddlhouseclass.SelectedIndex = this.ddlhouseclass.Items.IndexOf(this.ddlhouseclass.Items.FindByValue(requestHouse.classid.ToString()));
                    // A price of 0 is shown as an empty box.
                    this.txtsellmoney.Text = requestHouse.sellmoney == 0 ? "" : requestHouse.sellmoney.ToString();
                    this.txtdetail.Text = requestHouse.detail;
                    this.txtlinkman.Text = requestHouse.linkman;
                    this.txtlinktel.Text = requestHouse.linktel;
                }
                catch
                {
                }
            }
            else
            {
                Response.Redirect("/member/");
            }
        }

        protected void btnPost_Click(object sender, EventArgs e)
        {
            // The record is fetched and checked again on post instead of relying on what the first
            // GET loaded.
            LoginMember loginMember = Security.Check();
            int hid = HYRequest.GetQueryInt("hid", 0);
            RequestHouse requestHouse = RequestHouseFactory.GetRequestHouseById(hid);
            if (requestHouse != null && requestHouse.uid == loginMember.uid)
            {
                requestHouse.address = this.txtaddress.Text.Trim();
                requestHouse.areaid = int.Parse(this.ddlarea.SelectedItem.Value);
                requestHouse.areaname = this.ddlarea.SelectedItem.Text;
                requestHouse.classid = int.Parse(this.ddlhouseclass.SelectedItem.Value);
                requestHouse.houseclass = this.ddlhouseclass.SelectedItem.Text;
                // Saving restarts the validity: choosing 3 makes the request end three months
                // after this save.
                requestHouse.datecreated = DateTime.Now;
                requestHouse.dateend = DateTime.Now.AddMonths(int.Parse(this.ddldateendlevel.SelectedItem.Value));
                requestHouse.detail = this.txtdetail.Text.Trim();
                requestHouse.linkman = this.txtlinkman.Text.Trim();
                requestHouse.linktel = this.txtlinktel.Text.Trim();
                int sellmoney = 0;
                // Empty or non-numeric input leaves 0, which the edit form later shows as blank.
                int.TryParse(this.txtsellmoney.Text.Trim(), out sellmoney);
                requestHouse.sellmoney = sellmoney ;
                requestHouse.title = this.txttitle.Text.Trim();
                RequestHouseFactory.UpdateRequestHouse(requestHouse);
                Response.Redirect("opresult.aspx?t=editbuy");
            }
            else
            {
                Response.Redirect("/member/");
            }
        }
    }
}
