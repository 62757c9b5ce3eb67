namespace BraleBex.Web.member
{
    public partial class editrental
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected siteheader siteheader1;

        protected membernav membernav1;

        protected global::System.Web.UI.WebControls.DropDownList ddlarea;

        protected global::System.Web.UI.WebControls.DropDownList ddlhouseclass;

        protected global::System.Web.UI.WebControls.TextBox txtzone;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvForZone;

        protected global::System.Web.UI.WebControls.TextBox txtbuildingarea;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvbuildingarea;

        protected global::System.Web.UI.WebControls.RegularExpressionValidator revbuildingarea;

        protected global::System.Web.UI.WebControls.RadioButtonList rbldecorate;

        protected global::System.Web.UI.WebControls.DropDownList ddlroomcount;

        protected global::System.Web.UI.WebControls.DropDownList ddlhallcount;

        protected global::System.Web.UI.WebControls.DropDownList ddltoiletcount;

        protected global::System.Web.UI.WebControls.TextBox txtrentmoney;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvrentmoney;

        protected global::System.Web.UI.WebControls.RegularExpressionValidator revrentmoney;

        protected global::System.Web.UI.WebControls.TextBox txttitle;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvtitle;

        protected global::System.Web.UI.WebControls.TextBox txtdetail;

        protected global::System.Web.UI.WebControls.TextBox txtlinkman;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvlinkman;

        protected global::System.Web.UI.WebControls.TextBox txtlinktel;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvlinktel;

        protected global::System.Web.UI.WebControls.TextBox txtfloorno;

        protected global::System.Web.UI.WebControls.TextBox txttotalfloor;

        protected global::System.Web.UI.WebControls.RadioButtonList rbtorientation;

        protected global::System.Web.UI.WebControls.TextBox txtmaplnglat;

        protected global::System.Web.UI.WebControls.TextBox txtaddress;

        protected global::System.Web.UI.WebControls.TextBox txtfurnishings;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtNeedDeletedPicPids;

        protected global::System.Web.UI.WebControls.Button btnPost;

        protected global::System.Web.UI.WebControls.ValidationSummary ValidationSummary1;

        protected sitefooter sitefooter1;
    }
}
