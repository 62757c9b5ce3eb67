/*
 * One shared instance reads the "BraleBex" connection string from configuration each time the
 * property is used.
 */
using System.Configuration;

namespace BraleBex.Core.Common
{
    /// <summary>
    /// 站点配置, 读自配置文件 (Web.config 的 connectionStrings 节 "BraleBex")
    /// </summary>
    public class SiteConfig
    {
        private static SiteConfig _instance = new SiteConfig();

        public static SiteConfig Instance()
        {
            return _instance;
        }

        public string DBConnectionstring
        {
            // Without that entry the indexer returns null and this line throws.
            get { return ConfigurationManager.ConnectionStrings["BraleBex"].ConnectionString; }
        }
    }
}
