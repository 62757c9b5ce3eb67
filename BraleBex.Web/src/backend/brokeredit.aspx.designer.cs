namespace BraleBex.Web.backend
{
    public partial class brokeredit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;

        protected global::System.Web.UI.WebControls.Label lblusername;

        protected global::System.Web.UI.WebControls.TextBox txtpassword;

        protected global::System.Web.UI.WebControls.TextBox txtrealname;

        protected global::System.Web.UI.WebControls.TextBox txtemail;

        protected global::System.Web.UI.WebControls.TextBox txttel;

        protected global::System.Web.UI.WebControls.TextBox txtqq;

        protected global::System.Web.UI.WebControls.TextBox txtbrokername;

        protected global::System.Web.UI.WebControls.TextBox txtdomainchar;

        protected global::System.Web.UI.WebControls.TextBox txtaddress;

        protected global::System.Web.UI.WebControls.TextBox txtincludepicpath;

        protected global::System.Web.UI.WebControls.TextBox txttopadpath;

        protected global::System.Web.UI.WebControls.TextBox txtannouncement;

        protected global::System.Web.UI.WebControls.TextBox txtresume;

        protected global::System.Web.UI.WebControls.Label lblperioddate;

        protected global::System.Web.UI.WebControls.TextBox txtperioddate;

        protected global::System.Web.UI.WebControls.Button btnSave;
    }
}
