namespace BraleBex.Web.member
{
    public partial class request
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected siteheader siteheader1;

        protected membernav membernav1;

        protected global::System.Web.UI.WebControls.PlaceHolder phHouseTabHiring;

        protected global::System.Web.UI.WebControls.PlaceHolder phHouseTabBuy;

        protected global::System.Web.UI.WebControls.Repeater rptRequestList;

        protected global::Wuqi.Webdiyer.AspNetPager pager;

        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox Checkbox1;

        protected global::System.Web.UI.WebControls.Button btnDelete;

        protected sitefooter sitefooter1;
    }
}
