/*
 * Admin page for managing article categories in a DataGrid and for moving articles from one
 * category to another. Page_Load runs the administrator check first. On first load it binds the
 * grid and fills both move drop-downs with a two-level category tree. Grid commands (edit, cancel,
 * update, add from the footer row, delete) change data through ArticleCategoryFactory and then
 * rebind through LoadListData, and EditItemIndex decides which row renders as the edit template.
 * ItemCreated fills the parent-category lists in the edit and footer rows, and GetCategoryNameById
 * is public so the markup can show each row's parent name.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraleBex.Core.Model;
using BraleBex.Core.Factory;
using BraleBex.Core.Business;
using System.Data;

namespace BraleBex.Web.backend
{
    public partial class articlecategorylist : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Called before anything else on every request, postbacks included, so grid commands
            // and the move button run only after this check.
            Security.CheckAdministerAndRedirect();

            // Data is bound only on first load. Postbacks rely on view state, and each handler
            // rebinds the grid itself after it changes data.
            if (!this.Page.IsPostBack)
            {
                LoadListData();
                LoadCategoryData();
            }
        }

        private void LoadListData()
        {
            dgArticleCategoryList.DataSource = ArticleCategoryFactory.GetAll();
            dgArticleCategoryList.DataBind();
        }

        private void LoadCategoryData()
        {
            // Clearing first keeps repeated calls from duplicating items. Each list then starts
            // with a placeholder whose value is 0, which btnMove_Click treats as no selection.
            ddlSourceCategorys.Items.Clear();
            ddlTargetCategorys.Items.Clear();

            ddlSourceCategorys.Items.Add(new ListItem("原始分类", "0"));
            ddlTargetCategorys.Items.Add(new ListItem("目标分类", "0"));

            LoadDropDownListCategoryData(ddlSourceCategorys);
            LoadDropDownListCategoryData(ddlTargetCategorys);
        }

        private void LoadDropDownListCategoryData(DropDownList ddl)
        {
            // Builds a two-level list: each top-level category (parent id 0), followed by its
            // direct children with an indent marker. Deeper levels are not listed, and one query
            // is made per top-level category.
            DataTable dt = ArticleCategoryFactory.GetListByParentId(0);
            DataTable children_dt = null;

            foreach (DataRow dr in dt.Rows)
            {
                ddl.Items.Add(new ListItem(dr["categoryname"].ToString(), dr["cid"].ToString()));

                children_dt = ArticleCategoryFactory.GetListByParentId(int.Parse(dr["cid"].ToString()));
                foreach (DataRow dr2 in children_dt.Rows)
                {
                    ddl.Items.Add(new ListItem("  ├ " + dr2["categoryname"].ToString(), dr2["cid"].ToString()));
                }
            }
        }

        protected void dgArticleCategoryList_UpdateCommand(object source, DataGridCommandEventArgs e)
        {
            // DataKeys is indexed by the row's ItemIndex to get the id of the category being
            // edited.
            int cid = Convert.ToInt32(dgArticleCategoryList.DataKeys[e.Item.ItemIndex]);

            // The stored category is loaded and only its four edited fields are overwritten, so
            // its other stored values are kept. int.Parse throws if the order number box is empty
            // or not a whole number.
            ArticleCategory category = ArticleCategoryFactory.GetArticleCategoryById(cid);
            category.categoryname = ((TextBox)e.Item.FindControl("txteditname")).Text.Trim();
            category.parentid = int.Parse(((DropDownList)e.Item.FindControl("ddlParentCategorys")).SelectedValue);
            category.shortname = ((TextBox)e.Item.FindControl("txteditshortname")).Text.Trim();
            category.orderno = int.Parse(((TextBox)e.Item.FindControl("txteditorderno")).Text.Trim());

            ArticleCategoryFactory.UpdateArticleCategory(category);

            // Setting EditItemIndex to -1 leaves edit mode. The change only shows after the grid
            // is bound again, which is why LoadListData follows.
            dgArticleCategoryList.EditItemIndex = -1;
            LoadListData();
        }

        protected void dgArticleCategoryList_CancelCommand(object source, DataGridCommandEventArgs e)
        {
            dgArticleCategoryList.EditItemIndex = -1;
            LoadListData();
        }

        protected void dgArticleCategoryList_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                // Normal rows get a white background and a hover highlight. The delete link gets a
                // client-side confirm, and declining it cancels the postback.
                e.Item.Attributes.Add("bgcolor", "#ffffff");
                e.Item.Attributes.Add("onmouseover", "this.bgColor='#EBFFDC';");
                e.Item.Attributes.Add("onmouseout", "this.bgColor='#ffffff';");

                ((LinkButton)e.Item.FindControl("lnkDelete")).Attributes.Add("onclick", "javascript:return confirm('提示:删除信息后不可恢复．\\r\\n确定删除？');");
            }
            else if (e.Item.ItemType == ListItemType.EditItem)
            {
                // The edit row's parent choices are value 0 for top level plus every current
                // top-level category.
                DropDownList ddl = (DropDownList)e.Item.FindControl("ddlParentCategorys");
                ddl.Items.Add(new ListItem("顶级分类", "0"));

                DataTable dt = ArticleCategoryFactory.GetListByParentId(0);
                foreach (DataRow dr in dt.Rows)
                {
                    ddl.Items.Add(new ListItem(dr["categoryname"].ToString(), dr["cid"].ToString()));
                }

                // DataItem is set only when the row is created during DataBind. When rows are
                // rebuilt from view state on postback it is null, and the preselection is skipped.
                DataRowView dv = e.Item.DataItem as DataRowView;
                if (dv != null)
                {
                    // Preselects the row's current parent id in the list.
                    ddl.Items.FindByValue(dv["parentid"].ToString()).Selected = true;
                }
            }
            else if (e.Item.ItemType == ListItemType.Footer)
            {
                // The footer row holds the add form, and its parent list is built the same way as
                // the edit row's.
                DropDownList ddl = (DropDownList)e.Item.FindControl("ddlNewParentCategorys");
                ddl.Items.Add(new ListItem("顶级分类", "0"));

                DataTable dt = ArticleCategoryFactory.GetListByParentId(0);
                foreach (DataRow dr in dt.Rows)
                {
                    ddl.Items.Add(new ListItem(dr["categoryname"].ToString(), dr["cid"].ToString()));
                }
            }
        }

        protected void dgArticleCategoryList_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            // The footer's add button is recognised by its CommandArgument "AddInfo", not by
            // CommandName.
            if (e.Item.ItemType == ListItemType.Footer && e.CommandArgument.ToString() == "AddInfo")
            {
                ArticleCategory category = new ArticleCategory();
                category.categoryname = ((TextBox)e.Item.FindControl("txtaddname")).Text.Trim();
                category.parentid = int.Parse(((DropDownList)e.Item.FindControl("ddlNewParentCategorys")).SelectedValue);
                category.shortname = ((TextBox)e.Item.FindControl("txtaddshortname")).Text.Trim();
                category.orderno = int.Parse(((TextBox)e.Item.FindControl("txtaddorderno")).Text.Trim());

                ArticleCategoryFactory.AddArticleCategory(category);

                LoadListData();
            }

            // Deletion needs a category with no child categories and no articles; otherwise an
            // alert script is registered and nothing is deleted. Example: a category with two
            // children is refused at the first check, even if it has no articles.
            if (e.CommandArgument.ToString() == "DeleteInfo")
            {
                int cid = Convert.ToInt32(dgArticleCategoryList.DataKeys[e.Item.ItemIndex]);
                DataTable dt_children = ArticleCategoryFactory.GetListByParentId(cid);
                if (dt_children.Rows.Count == 0)
                {
                    if (ArticleFactory.GetArticleCountByCid(cid) == 0)
                    {
                        ArticleCategoryFactory.DeleteArticleCategory(cid);
                    }
                    else
                    {
                        // Every alert on this page uses the key "AddEditTips", and at most one of
                        // these branches runs per request.
                        Page.ClientScript.RegisterStartupScript(this.GetType(), "AddEditTips",
                            "<script language=\"javascript\">alert('该分类有文章，不允许删除！');</script>");
                    }
                }
                else
                {
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "AddEditTips",
                        "<script language=\"javascript\">alert('该分类有子分类，不允许删除！');</script>");
                }

                // Rebinds in all three outcomes so the grid shows any deletion.
                LoadListData();
            }
        }

        protected void dgArticleCategoryList_EditCommand(object source, DataGridCommandEventArgs e)
        {
            // Putting the clicked row into edit mode takes effect on rebind, and ItemCreated then
            // fills that row's parent list.
            dgArticleCategoryList.EditItemIndex = e.Item.ItemIndex;
            LoadListData();
        }

        /// <summary>
        /// Called per row from markup. Id 0 maps to the top-level label without a lookup, and an id
        /// with no stored category yields an empty string.
        /// </summary>
        public string GetCategoryNameById(int cid)
        {
            if (cid == 0) return "顶级分类";

            ArticleCategory category = ArticleCategoryFactory.GetArticleCategoryById(cid);
            if (category != null) return category.categoryname;

            return string.Empty;
        }
        /// <summary>
        /// Both drop-downs use 0 for their placeholder, so leaving either one unselected stops the
        /// move, and equal ids are refused too. Example: source 5 and target 5 shows an alert and
        /// calls nothing.
        /// </summary>
        protected void btnMove_Click(object sender, EventArgs e)
        {
            int sourcecid = int.Parse(ddlSourceCategorys.SelectedValue);
            int targetcid = int.Parse(ddlTargetCategorys.SelectedValue);

            if (sourcecid == 0 || targetcid == 0)
            {
                Page.ClientScript.RegisterStartupScript(this.GetType(), "AddEditTips",
                    "<script language=\"javascript\">alert('请选择好原始分类与目标分类再转移！');</script>");
            }
            else if (sourcecid == targetcid)
            {
                Page.ClientScript.RegisterStartupScript(this.GetType(), "AddEditTips",
                    "<script language=\"javascript\">alert('所选原始分类和目标分类相同，无需转移！');</script>");
            }
            else
            {
                // ArticleFactory moves the source category's articles to the target. This page
                // does not delete the source category afterwards.
                ArticleFactory.MoveArticleToTargetCategory(sourcecid, targetcid);
                Page.ClientScript.RegisterStartupScript(this.GetType(), "AddEditTips",
                    "<script language=\"javascript\">alert('文章转移成功！');</script>");
            }
        }
    }
}
