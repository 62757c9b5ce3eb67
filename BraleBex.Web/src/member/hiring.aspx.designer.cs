namespace BraleBex.Web.member
{
    public partial class hiring
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected siteheader siteheader1;
        protected membernav membernav1;
        protected System.Web.UI.WebControls.DropDownList ddlhouseclass;
        protected System.Web.UI.WebControls.TextBox txttitle;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvfortitle;
        protected System.Web.UI.WebControls.DropDownList ddlarea;
        protected System.Web.UI.WebControls.TextBox txtaddress;
        protected System.Web.UI.WebControls.DropDownList ddldateendlevel;
        protected System.Web.UI.WebControls.TextBox txtrentmoney;
        protected System.Web.UI.WebControls.TextBox txtdetail;
        protected System.Web.UI.WebControls.TextBox txtlinkman;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvlinkman;
        protected System.Web.UI.WebControls.TextBox txtlinktel;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvlinktel;
        protected System.Web.UI.WebControls.Button btnPost;
        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
        protected sitefooter sitefooter1;
    }
}
