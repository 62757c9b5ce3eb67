/*
 * Holds two integer counters, members and articles, as settable properties that start at zero and
 * accept any value.
 */
namespace BraleBex.Core.Model
{
    public class SiteStat
    {
        private int _memberCount = 0;

        private int _articleCount = 0;

        public int MemberCount
        {
            get { return _memberCount; }
            set { _memberCount = value; }
        }

        public int ArticleCount
        {
            get { return _articleCount; }
            set { _articleCount = value; }
        }

    }
}
