/*
 * Lets a member edit one of their own RequestHouse posts, identified by the hid query value. On
 * the first view it binds the area and house class lists, then copies the stored record into the
 * form, selecting list items by value. A record that is missing or owned by someone else sends the
 * user back to /member/. Saving reloads the record, repeats the ownership check, overwrites the
 * fields, restarts the period from now, and redirects to the result page with t=edithiring.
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
    public class edithiring : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected siteheader siteheader1;
        protected membernav membernav1;
        protected System.Web.UI.WebControls.DropDownList ddlhouseclass;
        protected System.Web.UI.WebControls.TextBox txttitle;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvfortitle;
        protected System.Web.UI.WebControls.DropDownList ddlarea;
        protected System.Web.UI.WebControls.TextBox txtaddress;
        protected System.Web.UI.WebControls.DropDownList ddldateendlevel;
        protected System.Web.UI.WebControls.TextBox txtrentmoney;
        protected System.Web.UI.WebControls.TextBox txtdetail;
        protected System.Web.UI.WebControls.TextBox txtlinkman;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvlinkman;
        protected System.Web.UI.WebControls.TextBox txtlinktel;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvlinktel;
        protected System.Web.UI.WebControls.Button btnPost;
        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
        protected sitefooter sitefooter1;

        protected void Page_Load(object sender, EventArgs e)
        {
            LoginMember login = Security.Check();
            if (login == null)
            {
                Response.Redirect("/login.aspx");
            }


            if (!Page.IsPostBack)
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


            LoginMember login = Security.Check();
            int hid = HYRequest.GetQueryInt("hid", 0);
            RequestHouse model = RequestHouseFactory.GetRequestHouseById(hid);
            // Ownership check: only the uid that created the post may load it into the form.
            if (model != null && model.uid == login.uid)
            {
                txttitle.Text = model.title;

                // If the stored area is no longer listed, FindByValue returns null, IndexOf
                // returns -1, and the selection is cleared.
                ddlarea.SelectedIndex = ddlarea.Items.IndexOf(ddlarea.Items.FindByValue(model.areaid.ToString()));

                txtaddress.Text = model.address;
                // Any exception while filling the remaining fields is caught and ignored, which
                // leaves those fields as they were.
                try
                {
                    TimeSpan span = model.dateend - model.datecreated;
                    // Recovers the month count from the stored span, using 30-day months and
                    // rounding. For example, 92 days gives 92/30.0 = 3.07, which rounds to 3.
                    // Spans of 15 days or less round to 0 (banker's rounding turns 0.5 into 0) and
                    // are raised to 1 on the next line.
                    int rentmonthcount = (int)Math.Round(span.Days / 30.0);
                    if (rentmonthcount <= 0) rentmonthcount = 1;
                    // If that month count is not one of the option values, the lookup yields -1
                    // and no option is picked.
                    ddldateendlevel.SelectedIndex = ddldateendlevel.Items.IndexOf(ddldateendlevel.Items.FindByValue(rentmonthcount.ToString()));
                    ddlhouseclass.SelectedIndex = ddlhouseclass.Items.IndexOf(ddlhouseclass.Items.FindByValue(model.classid.ToString()));

                    // A zero rent is shown as an empty box. On save, an empty or non-numeric box
                    // becomes 0 again.
                    txtrentmoney.Text = model.rentmoney == 0 ? "" : model.rentmoney.ToString();

                    txtdetail.Text = model.detail;

                    txtlinkman.Text = model.linkman;

                    txtlinktel.Text = model.linktel;
                }
                catch { }
            }
            else
            {
                Response.Redirect("/member/");
            }
        }

        /// <summary>
        /// Reloads the record by hid and repeats the ownership check on post, because the posted
        /// hid comes from the URL and not from the earlier view.
        /// </summary>
        protected void btnPost_Click(object sender, EventArgs e)
        {
            LoginMember login = Security.Check();
            int hid = HYRequest.GetQueryInt("hid", 0);
            RequestHouse model = RequestHouseFactory.GetRequestHouseById(hid);
            if (model != null && model.uid == login.uid)
            {
                model.address = txtaddress.Text.Trim();
                model.areaid = int.Parse(ddlarea.SelectedItem.Value);
                model.areaname = ddlarea.SelectedItem.Text;
                model.classid = int.Parse(ddlhouseclass.SelectedItem.Value);
                model.houseclass = ddlhouseclass.SelectedItem.Text;
                // datecreated is reset to now, so the next edit measures the period from this
                // save. For example, choosing 6 sets dateend six months ahead.
                model.datecreated = DateTime.Now;
                model.dateend = DateTime.Now.AddMonths(int.Parse(ddldateendlevel.SelectedItem.Value));
                model.detail = txtdetail.Text.Trim();
                model.linkman = txtlinkman.Text.Trim();
                model.linktel = txtlinktel.Text.Trim();
                int rentmoney = 0;
                int.TryParse(txtrentmoney.Text.Trim(), out rentmoney);
                model.rentmoney = rentmoney;
                model.title = txttitle.Text.Trim();

                RequestHouseFactory.UpdateRequestHouse(model);


                Response.Redirect("opresult.aspx?t=edithiring");
            }
            else
            {
                Response.Redirect("/member/");
            }
        }
    }
}
