namespace BraleBex.Web
{
    public partial class buylist
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected siteheader siteheader1;

        protected leftbox leftbox1;

        protected global::System.Web.UI.WebControls.Repeater rptList;

        protected global::System.Web.UI.WebControls.Literal ltlPager;

        protected sitefooter sitefooter1;
    }
}
