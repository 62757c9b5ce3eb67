/*
 * Lets an administrator create a new-house listing or edit an existing one. The "action" query
 * value picks the mode ("add" or "edit"), and "hid" names the record to edit. On first load the
 * area drop-down is filled and, in edit mode, the stored record is copied into the controls. On
 * save the controls are copied into a NewHouse and passed to the factory's add or update call, and
 * the browser is sent back to newhouselist.aspx. The postback goes to the same page URL, so both
 * handlers read the same action and hid.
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
    public partial class newhouseedit : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, before the controls are loaded and before
            // the save handler.
            Security.CheckAdministerAndRedirect();
            if (!Page.IsPostBack)
            {
                // Controls are filled only on the first request. On a postback, Page_Load runs
                // before btnSave_Click, so filling them again here would overwrite the user's
                // edits before they are saved.
                LoadPageData();
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Any other action value, including a missing one, saves nothing but still reaches the
            // redirect at the end.
            string action = HYRequest.GetQueryString("action");
            if (action == "add")
            {
                NewHouse houseInfo = new NewHouse();
                houseInfo.address = txtaddress.Text.Trim();
                // int.Parse throws on empty or non-numeric text, so the area, price, sell status
                // and views inputs must hold whole numbers when saved.
                houseInfo.areaid = int.Parse(ddlarea.SelectedValue);
                houseInfo.areaname = ddlarea.SelectedItem.Text;
                houseInfo.averageprice = int.Parse(txtaverageprice.Text.Trim());
                // A new record gets the same moment for both stamps; the edit branch below changes
                // only dateupdated.
                houseInfo.datecreated = DateTime.Now;
                houseInfo.dateupdated = DateTime.Now;
                houseInfo.decorate = txtdecorate.Text.Trim();
                houseInfo.developer = txtdeveloper.Text.Trim();
                houseInfo.email = txtemail.Text.Trim();
                houseInfo.housename = txthousename.Text.Trim();
                houseInfo.housetype = txthousetype.Text.Trim();
                houseInfo.housevideo = txthousevideo.Text.Trim();
                houseInfo.iscommended = chkiscommended.Checked;
                houseInfo.logo = txtlogo.Text.Trim();
                houseInfo.includepic = txtincludepic.Text.Trim();
                houseInfo.maplnglat = txtmaplnglat.Text.Trim();
                houseInfo.minprice = int.Parse(txtminprice.Text.Trim());
                houseInfo.model = txtmodel.Text.Trim();
                houseInfo.officehours = txtofficehours.Text.Trim();
                houseInfo.opentime = txtopentime.Text.Trim();
                houseInfo.qq = txtqq.Text.Trim();
                houseInfo.resume = txtresume.Text.Trim();
                houseInfo.sellstatus = int.Parse(rblsellstatus.SelectedValue);
                houseInfo.tel = txttel.Text.Trim();
                houseInfo.topad = txttopad.Text.Trim();
                houseInfo.views = int.Parse(txtviews.Text.Trim());
                NewHouseFactory.AddNewHouse(houseInfo);
            }
            else if (action == "edit")
            {
                // The stored record is loaded first and then overwritten field by field, so values
                // the form never sets, such as datecreated, are written back unchanged. A missing
                // hid falls back to 0.
                int modifyid = HYRequest.GetQueryInt("hid", 0);
                NewHouse houseInfo = NewHouseFactory.GetNewHouseByHid(modifyid);
                houseInfo.address = txtaddress.Text.Trim();
                houseInfo.areaid = int.Parse(ddlarea.SelectedValue);
                houseInfo.areaname = ddlarea.SelectedItem.Text;
                houseInfo.averageprice = int.Parse(txtaverageprice.Text.Trim());
                houseInfo.dateupdated = DateTime.Now;
                houseInfo.decorate = txtdecorate.Text.Trim();
                houseInfo.developer = txtdeveloper.Text.Trim();
                houseInfo.email = txtemail.Text.Trim();
                houseInfo.housename = txthousename.Text.Trim();
                houseInfo.housetype = txthousetype.Text.Trim();
                houseInfo.housevideo = txthousevideo.Text.Trim();
                houseInfo.iscommended = chkiscommended.Checked;
                houseInfo.logo = txtlogo.Text.Trim();
                houseInfo.includepic = txtincludepic.Text.Trim();
                houseInfo.maplnglat = txtmaplnglat.Text.Trim();
                houseInfo.minprice = int.Parse(txtminprice.Text.Trim());
                houseInfo.model = txtmodel.Text.Trim();
                houseInfo.officehours = txtofficehours.Text.Trim();
                houseInfo.opentime = txtopentime.Text.Trim();
                houseInfo.qq = txtqq.Text.Trim();
                houseInfo.resume = txtresume.Text.Trim();
                houseInfo.sellstatus = int.Parse(rblsellstatus.SelectedValue);
                houseInfo.tel = txttel.Text.Trim();
                houseInfo.topad = txttopad.Text.Trim();
                houseInfo.views = int.Parse(txtviews.Text.Trim());
                NewHouseFactory.UpdateNewHouse(houseInfo);
            }
            // Registered whatever the action, so the browser returns to the list after any save
            // click.
            Page.ClientScript.RegisterStartupScript(this.GetType(), "AddEditTips", "<script language=\"javascript\">window.location='newhouselist.aspx';</script>");
        }

        /// <summary>
        /// 加载页面数据
        /// </summary>
        private void LoadPageData()
        {
            // The areas are bound before the edit branch, because the area selection below can
            // only match items that already exist.
            ddlarea.DataSource = AreaFactory.GetAll();
            ddlarea.DataBind();
            string action = HYRequest.GetQueryString("action");
            if (action == "edit")
            {
                // Uses the same hid lookup and 0 default as the edit branch of the save handler.
                int modifyid = HYRequest.GetQueryInt("hid", 0);
                NewHouse houseInfo = NewHouseFactory.GetNewHouseByHid(modifyid);
                txtaddress.Text = houseInfo.address;
                txtaverageprice.Text = houseInfo.averageprice.ToString();
                txtdecorate.Text = houseInfo.decorate;
                txtdeveloper.Text = houseInfo.developer;
                txtemail.Text = houseInfo.email;
                txthousename.Text = houseInfo.housename;
                txthousetype.Text = houseInfo.housetype;
                txthousevideo.Text = houseInfo.housevideo;
                txtlogo.Text = houseInfo.logo;
                txtincludepic.Text = houseInfo.includepic;
                txtmaplnglat.Text = houseInfo.maplnglat;
                txtminprice.Text = houseInfo.minprice.ToString();
                txtmodel.Text = houseInfo.model;
                txtofficehours.Text = houseInfo.officehours;
                txtopentime.Text = houseInfo.opentime;
                txtqq.Text = houseInfo.qq;
                txtresume.Text = houseInfo.resume;
                txttel.Text = houseInfo.tel;
                txttopad.Text = houseInfo.topad;
                txtviews.Text = houseInfo.views.ToString();
                chkiscommended.Checked = houseInfo.iscommended;
                // When a stored value has no matching item, FindByValue gives null and IndexOf
                // gives -1, which clears the selection. The empty catch lets the page still render
                // if either selection step throws.
                try
                {
                    rblsellstatus.SelectedIndex = rblsellstatus.Items.IndexOf(rblsellstatus.Items.FindByValue(houseInfo.sellstatus.ToString()));
                    ddlarea.SelectedIndex = ddlarea.Items.IndexOf(ddlarea.Items.FindByValue(houseInfo.areaid.ToString()));
                }
                catch
                { }
            }
        }
    }
}
