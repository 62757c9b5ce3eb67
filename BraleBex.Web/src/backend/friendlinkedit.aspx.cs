/*
 * Adds or edits one friend link, chosen by the action query value. On first load, "edit" fills the
 * form from the link given by linkid. On save, "add" creates a new record, while "edit" reloads
 * the same record, overwrites its fields from the form and updates it. Both branches redirect to
 * the link list after saving; any other action value saves nothing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraleBex.Core.Common;
using BraleBex.Core.Factory;
using BraleBex.Core.Model;
using BraleBex.Core.Business;

namespace BraleBex.Web.backend
{
    public class friendlinkedit : System.Web.UI.Page
    {
        protected TextBox txtsitename;
        protected TextBox txtlinkurl;
        protected TextBox txtorderno;
        protected CheckBox chkIsChecked;
        protected Button btnSave;

        protected void Page_Load(object sender, EventArgs e)
        {
            Security.CheckAdministerAndRedirect();
            if (!Page.IsPostBack)
            {
                if (Action == "edit")
                {
                    // A missing linkid gives 0. The result is used without a null check, so linkid
                    // must name an existing link.
                    int linkid = HYRequest.GetQueryInt("linkid", 0);
                    FriendLink model = FriendLinkFactory.GetFriendLinkById(linkid);
                    txtsitename.Text = model.sitename;
                    txtorderno.Text = model.orderno.ToString();
                    txtlinkurl.Text = model.linkurl;
                    chkIsChecked.Checked = model.ischecked;
                }
            }
        }

        
        protected void btnSave_Click(object sender, EventArgs e)
        {            
            FriendLink model;
            if(Action=="add")
            {
                model = new FriendLink();
                model.ischecked = chkIsChecked.Checked;
                model.linkurl = txtlinkurl.Text.Trim();
                // int.Parse throws on an empty or non-numeric order number, so the save stops
                // before the factory call.
                model.orderno = int.Parse(txtorderno.Text.Trim ());
                model.sitename = txtsitename.Text.Trim();
                FriendLinkFactory.AddFriendLink(model);
                Response.Redirect("friendlinklist.aspx");
            }
            else if (Action == "edit")
            {
                // The record is fetched again rather than kept from first load, so any fields not
                // on the form keep their stored values.
                int linkid = HYRequest.GetQueryInt("linkid", 0);
                model = FriendLinkFactory.GetFriendLinkById(linkid);
                model.ischecked = chkIsChecked.Checked;
                model.linkurl = txtlinkurl.Text.Trim();
                model.orderno = int.Parse(txtorderno.Text.Trim());
                model.sitename = txtsitename.Text.Trim();
                FriendLinkFactory.UpdateFriendLink(model);
                Response.Redirect("friendlinklist.aspx");
            }
        }

        /// <summary>
        /// Read from the query string on each access, so the add or edit mode is decided again on
        /// the save postback.
        /// </summary>
        string Action
        {
            get
            {
                return HYRequest.GetQueryString("action");
            }
        }
    }
}
