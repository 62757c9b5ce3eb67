/*
 * Public news list page. On first load it builds the category navigation, marking the current
 * "cid" category, and binds one page of articles filtered by that category. It then builds a pager
 * whose links keep the category.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraleBex.Core.Common;
using BraleBex.Core.Factory;
using BraleBex.Core.Model;

namespace BraleBex.Web
{
    /// <summary>
    /// 新闻资讯列表页
    /// </summary>
    public partial class newslist : System.Web.UI.Page
    {
        /// <summary>
        /// 加载页面时执行. 
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                int cid = HYRequest.GetQueryInt("cid", 0);
                string ulString = string.Empty;
                DataTable dt = ArticleCategoryFactory.GetAll();
                // With no cid, the "all news" item gets the nlcnav class; otherwise it stays plain
                // and the matching category is marked in the loop below.
                if (cid == 0) ulString += "<li class='nlcnav'><a href='newslist.aspx'>所有资讯</a></li>"; else ulString += "<li><a href='newslist.aspx'>所有资讯</a></li>";
                foreach (DataRow dr in dt.Rows)
                {
                    // Compared as text, so the cid column matches whatever its stored type is.
                    if (dr["cid"].ToString() == cid.ToString())
                    {
                        ulString += string.Format("<li class='nlcnav'><a href='newslist.aspx?cid={0}'>{1}</a></li>", dr["cid"].ToString(), dr["categoryname"].ToString());
                    }
                    else
                    {
                        ulString += string.Format("<li><a href='newslist.aspx?cid={0}'>{1}</a></li>", dr["cid"].ToString(), dr["categoryname"].ToString());
                    }
                }
                ltlCategoryNavList.Text = ulString;

                // With no category the filter is a single space, so no condition is added.
                string filterStr = " ";
                if (cid > 0) filterStr = " and cid=" + cid;
                // Ten articles per page, starting at page 1; totalCount comes back through ref and
                // drives the pager.
                int pageSize = 10;
                int currentPage = HYRequest.GetQueryInt("p", 1);
                int totalCount = 0;
                rptArticleList.DataSource = ArticleFactory.GetListByPaging(filterStr, currentPage, pageSize, ref totalCount);
                rptArticleList.DataBind();
                string pageUrl = "newslist.aspx?p={0}";
                // Adds the category so that page links stay inside it.
                if (cid > 0) pageUrl += "&cid=" + cid;
                ltlPager.Text = Utils.BuildPager(totalCount, pageSize, currentPage, pageUrl);
            }
        }
    }
}
