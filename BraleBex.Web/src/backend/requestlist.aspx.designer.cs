namespace BraleBex.Web.backend
{
    public partial class requestlist
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;

        protected global::System.Web.UI.WebControls.DataGrid dgRequestList;

        protected global::Wuqi.Webdiyer.AspNetPager pager;
    }
}
