namespace BraleBex.Web
{
    public partial class news
    {
        protected siteheader siteheader1;

        protected sitefooter sitefooter1;
    }
}
