namespace BraleBex.Web
{
    public partial class houseview
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected siteheader siteheader1;
        protected sitefooter sitefooter1;
    }
}
