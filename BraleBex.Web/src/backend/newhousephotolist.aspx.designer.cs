namespace BraleBex.Web.backend
{
    public partial class newhousephotolist
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
        protected global::System.Web.UI.WebControls.FileUpload fuhousephoto;
        protected global::System.Web.UI.WebControls.RadioButtonList rblphototype;
        protected global::System.Web.UI.WebControls.TextBox txtphotodesc;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.DataGrid dgPhotoList;
    }
}
