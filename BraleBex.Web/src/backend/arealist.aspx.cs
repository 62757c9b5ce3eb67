/*
 * Admin page for listing, editing, adding and deleting areas through AreaFactory. Page_Load checks
 * for an administrator and binds the grid only on the first request. Each grid command first
 * changes the database or the edit index, then rebinds through LoadListData, because the grid does
 * not refresh itself. Rows are found through DataKeys by row position, and the key is converted to
 * the int id that the factory calls expect.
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

namespace BraleBex.Web.backend
{
    public class arealist : System.Web.UI.Page
    {
        protected DataGrid dgAreaList;

        protected void Page_Load(object sender, EventArgs e)
        {
            Security.CheckAdministerAndRedirect();
            if (!this.Page.IsPostBack)
            {
                LoadListData();
            }
        }

        /// <summary>
        /// Reads every area again and rebinds. Every handler ends here so the grid shows the state
        /// just saved.
        /// </summary>
        private void LoadListData()
        {
            dgAreaList.DataSource = AreaFactory.GetAll();
            dgAreaList.DataBind();
        }

        protected void dgAreaList_EditCommand(object source, DataGridCommandEventArgs e)
        {
            // EditItemIndex only takes effect when the grid is rebound, which is why LoadListData
            // follows.
            dgAreaList.EditItemIndex = e.Item.ItemIndex;
            LoadListData();
        }
        protected void dgAreaList_CancelCommand(object source, DataGridCommandEventArgs e)
        {
            // -1 means no row is in edit mode.
            dgAreaList.EditItemIndex = -1;
            LoadListData();
        }
        protected void dgAreaList_UpdateCommand(object source, DataGridCommandEventArgs e)
        {
            // DataKeys is indexed by the row's position, which gives the id of the row being
            // edited.
            int id = Convert.ToInt32(dgAreaList.DataKeys[e.Item.ItemIndex]);
            Area area = AreaFactory.GetAreaById(id);
            area.name = ((TextBox)e.Item.FindControl("txteditname")).Text.Trim();
            // int.Parse throws on empty or non-numeric text, and nothing here catches it.
            area.orderno = int.Parse(((TextBox)e.Item.FindControl("txteditorderno")).Text.Trim());
            AreaFactory.UpdateArea(area);

            dgAreaList.EditItemIndex = -1;
            LoadListData();
        }

        protected void dgAreaList_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            // The add controls sit in the footer row, so both the item type and the "AddInfo"
            // argument must match.
            if (e.Item.ItemType == ListItemType.Footer && e.CommandArgument.ToString() == "AddInfo")
            {
                Area area = new Area();
                area.name = ((TextBox)e.Item.FindControl("txtaddname")).Text.Trim();
                area.orderno = int.Parse(((TextBox)e.Item.FindControl("txtaddorderno")).Text.Trim());

                AreaFactory.AddArea(area);
                LoadListData();
            }
            // Delete is checked separately from add and depends only on the "DeleteInfo" command
            // argument.
            if (e.CommandArgument.ToString() == "DeleteInfo")
            {
                int id = Convert.ToInt32(dgAreaList.DataKeys[e.Item.ItemIndex]);
                AreaFactory.DeleteArea(id);
                LoadListData();
            }
        }

        protected void dgAreaList_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            // Only plain and alternating data rows get these attributes, so
            // FindControl("lnkDelete") is never called on header, footer or edit rows.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                e.Item.Attributes.Add("bgcolor", "#ffffff");
                // Hover highlight. Mouseout restores the same white that was set as the background
                // above.
                e.Item.Attributes.Add("onmouseover", "this.bgColor='#EBFFDC';");
                e.Item.Attributes.Add("onmouseout", "this.bgColor='#ffffff';");
                ((LinkButton)e.Item.FindControl("lnkDelete")).Attributes.Add("onclick", "javascript:return confirm('提示:删除信息后不可恢复．\\r\\n确定删除？');");
            }
        }
    }
}
