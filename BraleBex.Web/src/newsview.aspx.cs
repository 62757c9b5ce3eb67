/*
 * Article viewer. It loads the article named by aid, adds one to its hit count and, for link
 * articles, redirects to the stored URL. Otherwise the markup renders it through ArticleInfo.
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
using BraleBex.Core.Common;

namespace BraleBex.Web
{
    public class newsview : System.Web.UI.Page
    {
        protected siteheader siteheader1;
        protected sitefooter sitefooter1;

        private Article _articleInfo = null;

        public Article ArticleInfo
        {
            get { return _articleInfo; }
            set { _articleInfo = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                int aid = HYRequest.GetQueryInt("aid", 0);

                Article info = ArticleFactory.GetArticleById(aid);
                if (info == null)
                {
                    // An unknown aid ends with an empty response rather than a redirect.
                    Response.End();
                }
                else
                {
                    // The hit update comes before the link check, so link articles are counted as
                    // well.
                    ArticleInfo = info;
                    // 更新点击率
                    ArticleFactory.UpdateHits(aid, 1);
                    // 如果是链接就跳转
                    if (info.islink) 
                        Response.Redirect(info.linkurl);
                }
            }
        }
    }
}
