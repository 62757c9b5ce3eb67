/*
 * Lists flash links in a grid for administrators and lets them delete one. The grid is bound on
 * first load and again after each deletion. Row creation adds hover colours and a browser confirm
 * to each delete link. The delete command removes the link's picture from disk before removing the
 * record.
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
using System.IO;

namespace BraleBex.Web.backend
{
    public partial class flashlinklist : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Security.CheckAdministerAndRedirect();

            if (!this.Page.IsPostBack)
            {
                LoadListData();
            }
        }

        /// <summary>
        /// 加载列表数据
        /// </summary>
        private void LoadListData()
        {
            dgFlashLinkList.DataSource = FlashLinkFactory.GetTopFlashLink(500);
            dgFlashLinkList.DataBind();
        }

        protected void dgFlashLinkList_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                e.Item.Attributes.Add("bgcolor", "#ffffff");
                e.Item.Attributes.Add("onmouseover", "this.bgColor='#EBFFDC';");
                e.Item.Attributes.Add("onmouseout", "this.bgColor='#ffffff';");

                LinkButton lbtnDelete = e.Item.FindControl("lnkDelete") as LinkButton;
                // The confirm returns false when cancelled, which stops the link's postback, so no
                // delete command reaches the server.
                lbtnDelete.Attributes.Add("onclick", "javascript:return confirm('提示:删除信息后不可恢复．\\r\\n确定删除？');");
            }
        }


        protected void dgFlashLinkList_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            if (e.CommandArgument.ToString() == "deletelink")
            {
                int linkid = int.Parse(dgFlashLinkList.DataKeys[e.Item.ItemIndex].ToString());
                FlashLink info = FlashLinkFactory.GetFlashLinkById(linkid);
                if (info == null) return;
                // Only picture paths containing "attachments" that exist on disk are deleted; for
                // any other path the file is left alone and the record is still deleted.
                if (info.includepic.IndexOf("attachments") >= 0 && File.Exists(Server.MapPath(info.includepic)))
                    File.Delete(Server.MapPath(info.includepic));
                FlashLinkFactory.DeleteById(linkid);
                // Rebinding refreshes the rows and DataKeys so row indexes match the shortened
                // list.
                LoadListData();
            }
        }
    }
}
