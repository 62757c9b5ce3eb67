namespace BraleBex.Web.backend
{
    public partial class newhouselist
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;

        protected global::System.Web.UI.WebControls.TextBox txtSearchKeyword;

        protected global::System.Web.UI.WebControls.Button btnSearch;

        protected global::System.Web.UI.WebControls.DataGrid dgNewHouseList;

        protected global::Wuqi.Webdiyer.AspNetPager pager;
    }
}
