namespace BraleBex.Web
{
    public partial class selllist
    {
        protected siteheader siteheader1;
        protected leftbox leftbox1;
        protected System.Web.UI.WebControls.Repeater rptList;
        protected System.Web.UI.WebControls.Literal ltlPager;
        protected sitefooter sitefooter1;
    }
}
