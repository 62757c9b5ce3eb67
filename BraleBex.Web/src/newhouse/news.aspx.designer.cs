namespace BraleBex.Web.newhouse
{
    public partial class news
    {
        protected siteheader siteheader1;
        protected sitefooter sitefooter1;
    }
}
