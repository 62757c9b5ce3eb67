namespace BraleBex.Web.broker
{
    public partial class houseview
    {
        protected header header1;

        protected left left1;

        protected footer footer1;
    }
}
