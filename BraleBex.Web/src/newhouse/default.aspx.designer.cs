namespace BraleBex.Web.newhouse
{
    public partial class _default
    {
        protected siteheader siteheader1;
        protected leftbox leftbox1;
        protected global::System.Web.UI.WebControls.Repeater rptList;
        protected global::System.Web.UI.WebControls.Literal ltlPager;
        protected sitefooter sitefooter1;
    }
}
