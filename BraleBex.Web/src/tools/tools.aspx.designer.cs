namespace BraleBex.Web.tools
{
    public partial class _default
    {
        protected siteheader siteheader1;
        protected global::System.Web.UI.WebControls.PlaceHolder phdk;
        protected global::System.Web.UI.WebControls.PlaceHolder phgfnlpg;
        protected global::System.Web.UI.WebControls.PlaceHolder phgrzfgjjdk;
        protected global::System.Web.UI.WebControls.PlaceHolder phtqhk;
        protected global::System.Web.UI.WebControls.PlaceHolder phsf;
        protected sitefooter sitefooter1;
    }
}
