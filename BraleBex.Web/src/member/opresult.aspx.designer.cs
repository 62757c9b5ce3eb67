namespace BraleBex.Web.member
{
    public partial class opresult
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected siteheader siteheader1;
        protected membernav membernav1;
        protected global::System.Web.UI.WebControls.Label lblOpTips;
        protected sitefooter sitefooter1;
    }
}
