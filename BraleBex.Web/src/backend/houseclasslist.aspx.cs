/*
 * Runs an admin grid of house classes. Every request first goes through the administrator check,
 * and the first GET binds all classes from HouseClassFactory. Each grid command (add from the
 * footer, edit, update, cancel, delete) changes at most one row through the factory and then
 * rebinds the whole list. Edit mode depends on EditItemIndex: Edit sets it to the clicked row, and
 * Update and Cancel reset it to -1. A change only shows once LoadListData rebinds.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BraleBex.Core.Factory;
using BraleBex.Core.Model;
using BraleBex.Core.Business;

namespace BraleBex.Web.backend
{
    public class houseclasslist : System.Web.UI.Page
    {
        protected DataGrid dgHouseClassList;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Page_Load also runs on postbacks before any command handler, so every grid command
            // below comes after this check.
            Security.CheckAdministerAndRedirect();
            if (!Page.IsPostBack)
            {
                // Binding only on the first GET lets the grid rebuild from view state on
                // postbacks, so DataKeys and the typed text boxes still hold the posted values
                // when the handlers read them.
                LoadListData();
            }
        }
        private void LoadListData()
        { 
            //加载信息列表
            dgHouseClassList.DataSource = HouseClassFactory.GetAll();
            dgHouseClassList.DataBind();
        }
        //编辑
        protected void dgHouseClassList_UpdateCommand(object source, DataGridCommandEventArgs e)
        {
            // DataKeys is indexed by row position, so the id comes from the row that raised the
            // command, not from its visible cells.
            int id = Convert.ToInt32(dgHouseClassList.DataKeys[e.Item.ItemIndex]);
            HouseClass model = HouseClassFactory.GetHouseClassById(id);
            model.name = ((TextBox)e.Item.FindControl("txteditname")).Text.Trim();
            // int.Parse throws FormatException when the order box is empty or not a whole number,
            // for example "3a", and the update is then never saved.
            model.orderno = int.Parse(((TextBox)e.Item.FindControl("txteditorderno")).Text.Trim());
            HouseClassFactory.UpdateHouseClass(model);
            // Leaving edit mode before rebinding makes the row render with its read-only template
            // again.
            dgHouseClassList.EditItemIndex = -1;
            LoadListData();
        }

        //绑定数据
        protected void dgHouseClassList_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                // Only data rows get the white background, hover highlight and delete prompt;
                // header, footer and edit rows are skipped.
                e.Item.Attributes.Add("bgcolor", "#ffffff");
                e.Item.Attributes.Add("onmouseover", "this.bgColor='#EBFFDC';");
                e.Item.Attributes.Add("onmouseout", "this.bgColor='#ffffff';");
                ((LinkButton)e.Item.FindControl("lnkDelete")).Attributes.Add("onclick", "javascript:return confirm('提示:删除信息后不可恢复．\\r\\n确定删除？');");
            }
        }
        //Command事件
        protected void dgHouseClassList_ItemCommand(object source, DataGridCommandEventArgs e) 
        {
            //添加
            if (e.Item.ItemType == ListItemType.Footer && e.CommandArgument.ToString() == "AddInfo")
            {
                // The footer row's text boxes supply the new class, and the order number follows
                // the same int.Parse rule as the update.
                HouseClass model = new HouseClass();
                model.name = ((TextBox)e.Item.FindControl("txtaddname")).Text.Trim();
                model.orderno = int.Parse(((TextBox)e.Item.FindControl("txtaddorderno")).Text.Trim());
                HouseClassFactory.AddHouseClass(model);

                LoadListData();
            }

            //删除
            if (e.CommandArgument.ToString() == "DeleteInfo")
            {
                // Deletion is chosen by CommandArgument alone; the confirm prompt added in
                // ItemCreated runs in the browser before this post arrives.
                int id = Convert.ToInt32(dgHouseClassList.DataKeys[e.Item.ItemIndex]);
                HouseClassFactory.DeleteHouseClass(id);
                LoadListData();
            }
        }
        //取消修改
        protected void dgHouseClassList_CancelCommand(object source, DataGridCommandEventArgs e)
        {
            dgHouseClassList.EditItemIndex = -1;
            LoadListData();
        }

        //点击修改
        protected void dgHouseClassList_EditCommand(object source, DataGridCommandEventArgs e)
        {
            // A rebind is needed after changing EditItemIndex, otherwise the grid keeps the
            // templates it was already built with.
            dgHouseClassList.EditItemIndex = e.Item.ItemIndex;
            LoadListData();
        }
        
    }
}
