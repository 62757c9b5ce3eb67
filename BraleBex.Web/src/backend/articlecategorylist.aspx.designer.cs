namespace BraleBex.Web.backend
{
    public partial class articlecategorylist
    {
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.WebControls.DataGrid dgArticleCategoryList;
        protected System.Web.UI.WebControls.DropDownList ddlSourceCategorys;
        protected System.Web.UI.WebControls.DropDownList ddlTargetCategorys;
        protected System.Web.UI.WebControls.Button btnMove;
    }
}
