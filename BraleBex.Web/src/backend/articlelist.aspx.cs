/*
 * Lists articles for administrators in a paged grid, filtered by category and title keyword, and
 * handles single delete, batch delete and batch move to another category. Every handler that
 * changes data ends by calling LoadListData. That method rebuilds the filter from the current
 * search controls and the pager's page index, so the grid and the pager text show the state after
 * the change. The two category drop-downs are filled only on first load, from a two-level category
 * tree. Batch operations read the checked rows and the grid's DataKeys, so they act on the rows as
 * they were last bound.
 */
using System;
using System.Data;
using System.Collections.Generic;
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
using Wuqi.Webdiyer;

namespace BraleBex.Web.backend
{
    public class articlelist : System.Web.UI.Page
    {
        protected HtmlForm Form1;
        protected DropDownList ddlSearchCategorys;
        protected TextBox txtSearchKeyword;
        protected Button btnSearch;
        protected DataGrid dgArticleList;
        protected AspNetPager pager;
        protected CheckBox chkSelectAll;
        protected DropDownList ddlMoveToCategorys;
        protected Button btnMoveToNewCategory;
        protected Button btnBatchDelete;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Called on every request, postbacks included, before any list data is loaded or any
            // handler runs.
            Security.CheckAdministerAndRedirect();
            if (!Page.IsPostBack)
            {
                LoadArticleCategorys(ddlMoveToCategorys);
                LoadArticleCategorys(ddlSearchCategorys);
                // The extra first entry has value "0", which LoadListData treats as no category
                // filter. It is added only to the search list, so the move-to list offers real
                // category ids only.
                ddlSearchCategorys.Items.Insert(0, new ListItem("所有分类", "0"));
                LoadListData();
            }
        }

        /// <summary>
        /// Builds a where-fragment that starts with a space and gains " and ..." clauses, so it can
        /// be appended to a larger condition. With no category and an empty keyword it stays " ".
        /// Example: category 5 and keyword "a'b" give "  and cid=5 and title like '%a''b%'".
        /// </summary>
        private void LoadListData()
        {
            string categoryId = ddlSearchCategorys.SelectedValue;
            string skey = txtSearchKeyword.Text.Trim();
            string sqlwhere = " ";
            if (categoryId != "0")
            {
                int categoryValue;
                // If the selected value is not a number, TryParse leaves categoryValue at 0, so
                // the clause becomes cid=0.
                int.TryParse(categoryId, out categoryValue);
                sqlwhere += " and cid=" + categoryValue;
            }
            if (skey != string.Empty)
            {
                // Single quotes are doubled so the keyword stays inside the SQL string literal.
                sqlwhere += " and title like '%" + skey.Replace("'", "''") + "%'";
            }
            

            // The page index is read from the pager, which the paging and search handlers set
            // before calling here. recordcount is filled through ref by the factory and then sizes
            // the pager.
            int pagesize = 10, currentpage = pager.CurrentPageIndex, recordcount = 0;
            dgArticleList.DataSource = ArticleFactory.GetListByPaging(sqlwhere, currentpage, pagesize, ref recordcount);//当前页数据
            dgArticleList.DataBind();


            // RecordCount and PageSize are set before PageCount is read below, since the page
            // count derives from them; 23 records at 10 per page give 3 pages.
            pager.RecordCount = recordcount;
            pager.PageSize = pagesize;
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 每页：<font color='blue'><b>" + pagesize.ToString() + "</b></font>";
            pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
            //全选按钮
            chkSelectAll.Attributes.Add("onclick", "javascript:SelectAll(this);");

            btnBatchDelete.Attributes.Add("onclick", "return CheckDeleteHandle(this);");

        }

        /// <summary>
        /// Fills a drop-down with top-level categories (parent 0), each followed at once by its
        /// direct children under a tree prefix. Only two levels are read, and one extra query runs
        /// per top-level category. Items are cleared first so a second call does not duplicate
        /// entries; a null list is ignored.
        /// </summary>
        private void LoadArticleCategorys(DropDownList ddl)
        {
            if (ddl == null) return;
            ddl.Items.Clear();
            DataTable catelist = ArticleCategoryFactory.GetListByParentId(0);
            DataTable childlist = null;
            foreach (DataRow row in catelist.Rows)
            {
                ddl.Items.Add(new ListItem(row["categoryname"].ToString(), row["cid"].ToString()));
                childlist = ArticleCategoryFactory.GetListByParentId(int.Parse(row["cid"].ToString()));
                foreach (DataRow crow in childlist.Rows)
                {
                    ddl.Items.Add(new ListItem("  ├ " + crow["categoryname"].ToString(), crow["cid"].ToString()));
                }
            }
        }

        /// <summary>
        /// Applies to data rows only, not header or footer rows. Each data row must contain a
        /// LinkButton with ID lnkDelete, since the FindControl result is used without a null check.
        /// </summary>
        protected void dgArticleList_ItemCreated(object sender, DataGridItemEventArgs e)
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
        /// Matches on CommandArgument, not CommandName. The article id comes from DataKeys at the
        /// clicked row's index, and the list is reloaded afterwards so the grid reflects the
        /// deletion.
        /// </summary>
        protected void dgArticleList_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            if (e.CommandArgument.ToString() == "DeleteInfo")
            {
                int id = Convert.ToInt32(dgArticleList.DataKeys[e.Item.ItemIndex]);
                ArticleFactory.DeleteArticle(id);
                LoadListData();
            }
        }

        protected void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            pager.CurrentPageIndex = e.NewPageIndex;
            LoadListData();
        }

        /// <summary>
        /// Collects the ids of all checked rows first, then deletes them one by one, and reloads
        /// once at the end. With nothing checked no delete runs, but the list is still reloaded.
        /// </summary>
        protected void btnBatchDelete_Click(object sender, EventArgs e)
        {
            List<int> lstIdItems = new List<int>();
            DataGridItemCollection dgItems = dgArticleList.Items;
            foreach (DataGridItem dgitem in dgItems)
            {
                CheckBox chkIsSelect = dgitem.FindControl("chkIsSelect") as CheckBox;
                if (chkIsSelect != null && chkIsSelect.Checked)
                {
                    lstIdItems.Add(Convert.ToInt32(dgArticleList.DataKeys[dgitem.ItemIndex]));
                }
            }
            foreach (int aid in lstIdItems)
            {
                ArticleFactory.DeleteArticle(aid);
            }
            LoadListData();
        }

        /// <summary>
        /// Performs one category lookup per call and returns an empty string when no category has
        /// that id.
        /// </summary>
        public string GetCategoryName(int cid)
        {
            ArticleCategory acate = ArticleCategoryFactory.GetArticleCategoryById(cid);
            if (acate != null)
                return acate.categoryname;
            else return string.Empty;
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Resets to page 1 so a narrower search does not land past its last page.
            pager.CurrentPageIndex = 1;
            LoadListData();
        }

        /// <summary>
        /// Uses the same selection scan as batch delete. Each selected article is loaded, given the
        /// target category and saved. The target id is parsed from the move-to list, which holds
        /// only real category ids.
        /// </summary>
        protected void btnMoveToNewCategory_Click(object sender, EventArgs e)
        {
            List<int> lstIdItems = new List<int>();
            DataGridItemCollection dgItems = dgArticleList.Items;
            foreach (DataGridItem dgitem in dgItems)
            {
                CheckBox chkIsSelect = dgitem.FindControl("chkIsSelect") as CheckBox;
                if (chkIsSelect != null && chkIsSelect.Checked)
                {
                    lstIdItems.Add(Convert.ToInt32(dgArticleList.DataKeys[dgitem.ItemIndex]));
                }
            }
            Article model = null;
            foreach (int aid in lstIdItems)
            {
                model = ArticleFactory.GetArticleById(aid);
                model.cid = int.Parse(ddlMoveToCategorys.SelectedValue);
                ArticleFactory.UpdateArticle(model);
            }
            LoadListData();
        }        
    }
}
