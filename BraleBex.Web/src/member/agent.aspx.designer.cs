namespace BraleBex.Web.member
{
    public partial class agent
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected siteheader siteheader1;
        protected membernav membernav1;
        protected global::System.Web.UI.WebControls.Label lblusername;
        protected global::System.Web.UI.WebControls.TextBox txtrealname;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvforrealname;
        protected global::System.Web.UI.WebControls.TextBox txttel;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvfortel;
        protected global::System.Web.UI.WebControls.TextBox txtemail;
        protected global::System.Web.UI.WebControls.TextBox txtqq;
        protected global::System.Web.UI.WebControls.TextBox txtmsn;
        protected global::System.Web.UI.WebControls.TextBox txtsignature;
        protected global::System.Web.UI.WebControls.TextBox txtcompanyname;
        protected global::System.Web.UI.WebControls.DropDownList ddlarea;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected sitefooter sitefooter1;
    }
}
