namespace BraleBex.Web.backend
{
    public partial class newhouseedit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
        protected global::System.Web.UI.WebControls.TextBox txthousename;
        protected global::System.Web.UI.WebControls.TextBox txtlogo;
        protected global::System.Web.UI.WebControls.TextBox txtincludepic;
        protected global::System.Web.UI.WebControls.TextBox txttopad;
        protected global::System.Web.UI.WebControls.TextBox txtaddress;
        protected global::System.Web.UI.WebControls.TextBox txttel;
        protected global::System.Web.UI.WebControls.TextBox txtqq;
        protected global::System.Web.UI.WebControls.TextBox txtemail;
        protected global::System.Web.UI.WebControls.TextBox txtminprice;
        protected global::System.Web.UI.WebControls.TextBox txtaverageprice;
        protected global::System.Web.UI.WebControls.TextBox txtmodel;
        protected global::System.Web.UI.WebControls.TextBox txthousevideo;
        protected global::System.Web.UI.WebControls.TextBox txtmaplnglat;
        protected global::System.Web.UI.WebControls.TextBox txtopentime;
        protected global::System.Web.UI.WebControls.TextBox txthousetype;
        protected global::System.Web.UI.WebControls.TextBox txtdecorate;
        protected global::System.Web.UI.WebControls.TextBox txtdeveloper;
        protected global::System.Web.UI.WebControls.TextBox txtofficehours;
        protected global::System.Web.UI.WebControls.DropDownList ddlarea;
        protected global::System.Web.UI.WebControls.RadioButtonList rblsellstatus;
        protected global::System.Web.UI.WebControls.CheckBox chkiscommended;
        protected global::System.Web.UI.WebControls.TextBox txtviews;
        protected global::System.Web.UI.WebControls.TextBox txtresume;
        protected global::System.Web.UI.WebControls.CheckBox chkIsSaveRemotePhoto;
        protected global::System.Web.UI.WebControls.Button btnSave;
    }
}
