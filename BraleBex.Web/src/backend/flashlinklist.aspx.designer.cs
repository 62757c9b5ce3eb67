namespace BraleBex.Web.backend
{
    public partial class flashlinklist
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;

        protected global::System.Web.UI.WebControls.DataGrid dgFlashLinkList;
    }
}
