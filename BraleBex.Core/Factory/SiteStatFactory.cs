/*
 * Builds a SiteStat from two row counts, one for members and one for articles, each read with its
 * own scalar query.
 */
using System.Data;
using System.Data.SqlClient;

using BraleBex.Core.Common;
using BraleBex.Core.Model;

namespace BraleBex.Core.Factory  
{
    public class SiteStatFactory
    {
        public static SiteStat GetSiteStat()
        {
            SiteStat stat = new SiteStat();

            string sql = "select count(*) from hf_members";
            // The direct cast relies on count(*) coming back as an int.
            stat.MemberCount = (int)Database.ExecuteScalar(CommandType.Text, sql);

            sql = "select count(*) from hf_articles";
            stat.ArticleCount = (int)Database.ExecuteScalar(CommandType.Text, sql);

            return stat;
        }
    }
}
