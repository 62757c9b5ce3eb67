namespace BraleBex.Web.backend
{
    public partial class admincp
    {
        protected global::System.Web.UI.WebControls.Literal ltlUsername;
    }
}
