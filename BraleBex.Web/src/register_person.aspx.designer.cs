namespace BraleBex.Web
{
    public partial class register_person
    {
        protected siteheader siteheader1;
        protected System.Web.UI.WebControls.TextBox txtusername;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvforpassword;
        protected System.Web.UI.WebControls.TextBox txtemail;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.TextBox txtpassword;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected System.Web.UI.WebControls.TextBox txtrepassword;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected System.Web.UI.WebControls.CompareValidator CompareValidator1;
        protected System.Web.UI.WebControls.Button btnRegister;
        protected sitefooter sitefooter1;
    }
}
