/*
 * Lists members for administrators and lets them delete one at a time. The administrator check
 * runs on every request. The list is bound on the first GET and rebound after each delete through
 * MemberFactory.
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
    public class userlist : System.Web.UI.Page 
    {
        protected DataGrid dgUserList;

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
            //加载用户信息列表
            int recordCount = 0;
            // Always asks for page 1 with 50 rows and passes the filter string as written. Only
            // the first 50 matches are shown, and the total in recordCount is not used.
            dgUserList.DataSource = MemberFactory.GetListByPaging(" and usertype=9 ", 1, 50, ref recordCount);
            dgUserList.DataBind();
        }

        protected void dgUserList_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                e.Item.Attributes.Add("bgcolor", "#ffffff");
                e.Item.Attributes.Add("onmouseover", "this.bgColor='#EBFFDC';");
                e.Item.Attributes.Add("onmouseout", "this.bgColor='#ffffff';");

                ((LinkButton)e.Item.FindControl("lnkDelete")).Attributes.Add("onclick", "javascript:return confirm('提示:删除信息后不可恢复．\\r\\n确定删除？');");
            }
        }

        //Command事件
        protected void dgUserList_ItemCommand(object source, DataGridCommandEventArgs e) 
        {
            //删除
            if (e.CommandArgument.ToString() == "DeleteInfo")
            {
                // The row's DataKeys entry gives the member id; the list is reloaded afterwards so
                // the deleted row disappears.
                int id = Convert.ToInt32(dgUserList.DataKeys[e.Item.ItemIndex]);
                MemberFactory.DeleteMember(id);
                LoadListData();
            }
        }
        
    }
}
