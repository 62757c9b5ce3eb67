/*
 * Fetches keyword tags for a piece of text from a remote keyword service. The text is URL-encoded
 * into the query string, and the response is downloaded and decoded as UTF-8. That text is parsed
 * as XML, and the trimmed text of each item element becomes one tag. The string overload joins the
 * tags with a separator the caller chooses. Network, timeout and XML errors are not caught here
 * and reach the caller.
 */
using System;
using System.Net;
using System.Text;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Web;

namespace BraleBex.Core.Common
{
    public class DiscuzTagHelper
    {
        /// <summary>
        /// 获取标签
        /// </summary>
        /// <param name="str"></param>
        /// <param name="sep">分隔符</param>
        /// <returns></returns>
        public static string GetTags(string str, string sep)
        {
            List<string> list = GetTags(str);

            // spt starts empty and becomes sep after the first tag, so separators appear only
            // between tags: tags a and b with sep " " give "a b", and no tags give an empty
            // string.
            string tags = string.Empty, spt = string.Empty;
            foreach (string t in list)
            {
                tags = tags + spt + t;
                spt = sep;
            }

            return tags;
        }

        /// <summary>
        /// 获取标签
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static List<string> GetTags(string str)
        {
            List<string> list = new List<string>();

            string xml = GetPageHtmlByUrl("http://keyword.discuz.com/related_kw.html?ics=utf-8&ocs=utf-8&title=" + HttpUtility.UrlEncode(str), "utf-8");

            XmlDocument doc = new XmlDocument();
            // With no resolver set, the parser does not fetch external DTDs or entities named in
            // the response.
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            XmlNodeList nodeList = doc.SelectNodes("//total_response/keyword/result/item");

            foreach (XmlNode node in nodeList)
            {
                list.Add(node.InnerText.Trim());
            }

            return list;
        }

        /// <summary>
        /// 获取指定url的页面内容
        /// </summary>
        /// <param name="url"></param>
        /// <param name="encodingName"></param>
        /// <returns></returns>
        public static string GetPageHtmlByUrl(string url, string encodingName)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.AllowAutoRedirect = true;
            request.Timeout = 10000;
            // Timeout limits getting the response to 10 seconds, while ReadWriteTimeout limits
            // each read from the response stream to 120 seconds.
            request.ReadWriteTimeout = 120000;
            request.MaximumAutomaticRedirections = 2;
            using (HttpWebResponse myResponse = (HttpWebResponse)request.GetResponse())
            using (System.IO.Stream stream = myResponse.GetResponseStream())
            {
                byte[] bt = GetByteFromStream(stream);
                return Encoding.GetEncoding(encodingName).GetString(bt);
            }
        }

        private static byte[] GetByteFromStream(System.IO.Stream stream)
        {
            ArrayList al = new ArrayList();
            byte[] bytes = new byte[1024];
            int count = 1024;
            // Reads 1024-byte chunks until Read returns 0 at the end of the stream, copying only
            // the bytesRead bytes of each chunk so a short final read adds no stale bytes.
            int bytesRead = stream.Read(bytes, 0, count);
            while (bytesRead > 0)
            {
                for (int i = 0; i < bytesRead; i++)
                {
                    al.Add(bytes[i]);
                }
                bytesRead = stream.Read(bytes, 0, count);
            }
            return (byte[])al.ToArray(Type.GetType("System.Byte"));
        }
    }
}
