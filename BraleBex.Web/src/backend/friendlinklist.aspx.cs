/*
 * Admin grid listing all friend links, with a delete button on each row. Every request checks
 * admin rights. The grid is bound on the first load and bound again after each delete, so the
 * removed row disappears at once.
 */
using System;
using BraleBex.Core.Business;
using BraleBex.Core.Factory;
using System.Web.UI.WebControls;

namespace BraleBex.Web.backend
{
    public class friendlinklist : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.WebControls.DataGrid dgFriendLinkList;

        protected void Page_Load(object sender, EventArgs e)
        {
            Security.CheckAdministerAndRedirect();
            if (!Page.IsPostBack)
            {
                LoadListData();
            }
        }


        private void LoadListData()
        {

            dgFriendLinkList.DataSource = FriendLinkFactory.GetAll();

            dgFriendLinkList.DataBind();
        }


        /// <summary>
        /// Only data rows get the white background, the hover highlight and a confirm dialog on
        /// lnkDelete. Header and footer rows are skipped. When confirm returns false, the delete
        /// postback is cancelled.
        /// </summary>
        protected void dgFriendLinkList_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                e.Item.Attributes.Add("bgcolor", "#ffffff");
                e.Item.Attributes.Add("onmouseover", "this.bgColor='#EBFFDC';");
                e.Item.Attributes.Add("onmouseout", "this.bgColor='#ffffff';");
                ((LinkButton)e.Item.FindControl("lnkDelete")).Attributes.Add("onclick", "javascript:return confirm('提示:删除信息后不可恢复．\\r\\n确定删除？');");
            }
        }

        /// <summary>
        /// Delete is recognised by CommandArgument, not CommandName. The record id comes from
        /// DataKeys at the clicked row's index.
        /// </summary>
        protected void dgFriendLinkList_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            if (e.CommandArgument.ToString() == "DeleteInfo")
            {
                int id = System.Convert.ToInt32(dgFriendLinkList.DataKeys[e.Item.ItemIndex]);
                FriendLinkFactory.DeleteById(id);
                LoadListData();
            }

        }


    }
}
