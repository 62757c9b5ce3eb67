namespace BraleBex.Web.member
{
    public partial class brokerphoto
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected siteheader siteheader1;
        protected membernav membernav1;
        protected global::System.Web.UI.WebControls.FileUpload fuBrokerPhoto;
        protected global::System.Web.UI.WebControls.Button btnPost;
        protected global::System.Web.UI.HtmlControls.HtmlImage imgBrokerPhoto;
        protected sitefooter sitefooter1;
    }
}
