namespace BraleBex.Web.broker
{
    public partial class sell
    {
        protected header header1;
        protected left left1;
        protected global::System.Web.UI.WebControls.Repeater rptList;
        protected global::System.Web.UI.WebControls.Literal ltlPager;
        protected footer footer1;
    }
}
