namespace BraleBex.Web.backend
{
    public partial class brokerlist
    {
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.WebControls.DataGrid dgBrokerList;
        protected Wuqi.Webdiyer.AspNetPager pager;
    }
}
