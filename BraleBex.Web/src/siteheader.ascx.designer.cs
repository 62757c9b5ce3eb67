namespace BraleBex.Web
{
    public partial class siteheader
    {
        protected global::System.Web.UI.WebControls.PlaceHolder phNoLoginArea;

        protected global::System.Web.UI.WebControls.PlaceHolder phLoginArea;

        protected global::System.Web.UI.WebControls.Label lblHelloTips;

        protected global::System.Web.UI.WebControls.PlaceHolder phTopSearchArea;
    }
}
