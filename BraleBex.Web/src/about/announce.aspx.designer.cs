namespace BraleBex.Web.about
{
    public partial class announce
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected aboutheader aboutheader1;
        protected aboutnav aboutnav1;
        protected sitefooter sitefooter1;
    }
}
