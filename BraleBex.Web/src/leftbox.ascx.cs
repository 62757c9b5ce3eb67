/*
 * User control that, on first load, fills two side lists with the first page of eight articles
 * from categories 4 and 5. total is required by the paging call but is not used afterwards.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraleBex.Core.Factory;

namespace BraleBex.Web
{
    public class leftbox : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.Repeater rptBuyArticleList;
        protected System.Web.UI.WebControls.Repeater rptRentalArticleList;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                int total = 0;
                this.rptBuyArticleList.DataSource = ArticleFactory.GetListByPaging(" and cid=4", 1, 8, ref total);
                this.rptBuyArticleList.DataBind();

                this.rptRentalArticleList.DataSource = ArticleFactory.GetListByPaging(" and cid=5", 1, 8, ref total);
                this.rptRentalArticleList.DataBind();
            }

        }
    }
}
