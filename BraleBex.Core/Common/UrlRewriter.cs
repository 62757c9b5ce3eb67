/*
 * Rewrites request paths by rules from config/urls.config under the application root. GetSiteUrls
 * loads every rewrite element into a list and caches it, reading the file again only when the
 * cache gives no list back. Rewrite tries the rules in file order and applies the first one that
 * fits.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;

namespace BraleBex.Core.Common
{
    /// <summary>
    /// 地址重写: 规则读自 ~/config/urls.config 的 rewrite 节点, 每条一个 SiteUrl
    /// </summary>
    public class UrlRewriter
    {
        private const string CacheKey = "BraleBex_SiteUrls";

        public static List<SiteUrl> GetSiteUrls()
        {
            List<SiteUrl> urls = CacheHelper.GetObject(CacheKey) as List<SiteUrl>;
            if (urls == null)
            {
                urls = new List<SiteUrl>();
                XmlDocument doc = new XmlDocument();
                doc.Load(HttpRuntime.AppDomainAppPath + "config/urls.config");
                foreach (XmlElement node in doc.SelectNodes("//rewrite"))
                {
                    SiteUrl url = new SiteUrl();
                    url.Name = node.GetAttribute("name");
                    url.Description = node.GetAttribute("description");
                    // GetAttribute gives an empty string for a missing attribute, and an empty
                    // path lets the rule see every request.
                    url.Path = node.GetAttribute("path");
                    url.Pattern = node.GetAttribute("pattern");
                    url.ToPage = node.GetAttribute("topage");
                    urls.Add(url);
                }
                CacheHelper.AddObject(CacheKey, urls);
            }
            return urls;
        }

        /// <summary>
        /// 请求的路径以某条规则的 Path 开头且符合其 Pattern 时, 改写到 ToPage
        /// </summary>
        public static void Rewrite(HttpContext context)
        {
            string path = context.Request.Path;
            foreach (SiteUrl url in GetSiteUrls())
            {
                if (!path.StartsWith(url.Path, System.StringComparison.OrdinalIgnoreCase)) continue;
                Match match = Regex.Match(path, url.Pattern, RegexOptions.IgnoreCase);
                if (match.Success)
                {
                    // Result fills $1-style groups into ToPage: pattern /news/(\d+)\.aspx with
                    // ToPage /shownews.aspx?id=$1 turns /news/12.aspx into /shownews.aspx?id=12.
                    string target = match.Result(url.ToPage);
                    string query = context.Request.Url.Query;
                    // Query starts with ?, so a length above 1 means parameters exist; ?page=2
                    // then gives /shownews.aspx?id=12&page=2.
                    if (query.Length > 1)
                        target += (target.Contains("?") ? "&" : "?") + query.Substring(1);
                    context.RewritePath(target);
                    return;
                }
            }
        }
    }
}
