namespace BraleBex.Web.backend
{
    public partial class agentlist
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
        protected global::System.Web.UI.WebControls.DataGrid dgAgentList;
        protected global::Wuqi.Webdiyer.AspNetPager pager;
    }
}
