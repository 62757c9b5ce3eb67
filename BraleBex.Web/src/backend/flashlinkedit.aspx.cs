/*
 * Admin form for creating or editing a home-page slide link. The action query value selects the
 * mode and linkid selects the record. The admin check runs on every request, and LoadData fills
 * the text boxes only on the first edit view. btnSave_Click either builds a new FlashLink or
 * loads, overwrites and saves the existing one, then registers a script that shows an alert and
 * returns to flashlinklist.aspx.
 */
using System;
using BraleBex.Core.Common;
using BraleBex.Core.Model;
using BraleBex.Core.Business;
using BraleBex.Core.Factory;

namespace BraleBex.Web.backend
{
    public class flashlinkedit : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.WebControls.TextBox txttitle;
        protected System.Web.UI.WebControls.TextBox txtlinkurl;
        protected System.Web.UI.WebControls.TextBox txtincludepic;
        protected System.Web.UI.WebControls.TextBox txtorderno;
        protected System.Web.UI.WebControls.Button btnSave;

        protected void Page_Load(object sender, EventArgs e)
        {
            Security.CheckAdministerAndRedirect();
            if (!Page.IsPostBack)
            {
                LoadData();
            }
        }


        protected void btnSave_Click(object sender, EventArgs e)
        {
            FlashLink model;

            if (Action == "add")
            {
                model = new FlashLink();
                model.includepic = txtincludepic.Text.Trim();
                model.linkurl = txtlinkurl.Text.Trim();
                // The order number must parse as an integer; int.Parse throws a FormatException
                // otherwise.
                model.orderno = int.Parse(txtorderno.Text.Trim());
                model.title = txttitle.Text.Trim();
                FlashLinkFactory.AddFlashLink(model);
                ClientScript.RegisterStartupScript(this.GetType(), "AddEditTips", "<script language=\"javascript\">alert('添加首页幻灯片！');window.location='flashlinklist.aspx';</script>");
            }
            else if (Action == "edit")
            {
                // Edit reloads the stored record and changes only these four fields on it before
                // saving.
                int linkid = HYRequest.GetInt("linkid", 0);
                model = FlashLinkFactory.GetFlashLinkById(linkid);
                model.includepic = txtincludepic.Text.Trim();
                model.linkurl = txtlinkurl.Text.Trim();
                model.orderno = int.Parse(txtorderno.Text.Trim());
                model.title = txttitle.Text.Trim();
                FlashLinkFactory.UpdateFlashLink(model);
                ClientScript.RegisterStartupScript(this.GetType(), "AddEditTips", "<script language=\"javascript\">alert('修改首页幻灯片！');window.location='flashlinklist.aspx';</script>");

            }
        }

        private void LoadData()
        {
            if (Action == "edit")
            {
                int linkid = HYRequest.GetInt("linkid", 0);
                FlashLink model = FlashLinkFactory.GetFlashLinkById(linkid);
                txtincludepic.Text = model.includepic;
                txtlinkurl.Text = model.linkurl;
                txtorderno.Text = model.orderno.ToString();
                txttitle.Text = model.title;
            }
        }



        /// <summary>
        /// Read from the request on each access. Any action other than add or edit makes both
        /// LoadData and the save button do nothing.
        /// </summary>
        private string Action
        {
            get { return HYRequest.GetString("action"); }
        }

    }

}
