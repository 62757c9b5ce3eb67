namespace BraleBex.Web.member
{
    public partial class editbuy
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected siteheader siteheader1;

        protected membernav membernav1;

        protected global::System.Web.UI.WebControls.DropDownList ddlhouseclass;

        protected global::System.Web.UI.WebControls.TextBox txttitle;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvfortitle;

        protected global::System.Web.UI.WebControls.DropDownList ddlarea;

        protected global::System.Web.UI.WebControls.TextBox txtaddress;

        protected global::System.Web.UI.WebControls.DropDownList ddldateendlevel;

        protected global::System.Web.UI.WebControls.TextBox txtsellmoney;

        protected global::System.Web.UI.WebControls.TextBox txtdetail;

        protected global::System.Web.UI.WebControls.TextBox txtlinkman;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvlinkman;

        protected global::System.Web.UI.WebControls.TextBox txtlinktel;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvlinktel;

        protected global::System.Web.UI.WebControls.Button btnPost;

        protected global::System.Web.UI.WebControls.ValidationSummary ValidationSummary1;

        protected sitefooter sitefooter1;
    }
}
