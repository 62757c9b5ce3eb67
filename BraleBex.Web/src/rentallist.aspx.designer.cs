namespace BraleBex.Web
{
    public partial class rentallist
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Repeater rptList;

        protected global::System.Web.UI.WebControls.Literal ltlPager;
    }
}
