namespace BraleBex.Web.backend
{
    public partial class brokeradd
    {
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.WebControls.TextBox txtusername;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.TextBox txtpassword;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected System.Web.UI.WebControls.TextBox txtemail;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected System.Web.UI.WebControls.TextBox txtrealname;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
        protected System.Web.UI.WebControls.TextBox txtdomainchar;
        protected System.Web.UI.WebControls.TextBox txtbrokername;
        protected System.Web.UI.WebControls.TextBox txtaddress;
        protected System.Web.UI.WebControls.TextBox txtqq;
        protected System.Web.UI.WebControls.TextBox txtperioddate;
        protected System.Web.UI.WebControls.Button btnSave;
    }
}
