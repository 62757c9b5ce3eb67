namespace BraleBex.Web
{
    public partial class newslist
    {
        protected siteheader siteheader1;
        protected global::System.Web.UI.WebControls.Literal ltlCategoryNavList;
        protected global::System.Web.UI.WebControls.Repeater rptArticleList;
        protected global::System.Web.UI.WebControls.Literal ltlPager;
        protected sitefooter sitefooter1;
    }
}
