namespace BraleBex.Web.newhouse
{
    public partial class photo
    {
        protected siteheader siteheader1;

        protected sitefooter sitefooter1;
    }
}
