/*
 * Shared static helpers for MD5 hex digests, an HTML pager strip, random upload filenames and
 * string checks.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace BraleBex.Core.Common
{
    /// <summary>
    /// 常用工具方法
    /// </summary>
    public class Utils
    {
        private static Random _random = new Random();

        /// <summary>
        /// 字符串的 MD5 (UTF-8 字节, 32 位小写十六进制)
        /// </summary>
        public static string MD5(string str)
        {
            byte[] hash = new MD5CryptoServiceProvider().ComputeHash(Encoding.UTF8.GetBytes(str));
            StringBuilder sb = new StringBuilder();
            foreach (byte b in hash)
                sb.Append(b.ToString("x2"));
            return sb.ToString();
        }

        /// <summary>
        /// 分页链接, urlFormat 中的 {0} 换成页码
        /// </summary>
        public static string BuildPager(int recordCount, int pageSize, int pageIndex, string urlFormat)
        {
            // Ceiling division with at least one page: 0 records give 1 page, and 21 records at 10
            // per page give 3. A pageSize of 0 throws.
            int pageCount = Math.Max(1, (recordCount + pageSize - 1) / pageSize);
            // pageIndex is clamped: 0 becomes 1, and 9 with 3 pages becomes 3.
            pageIndex = Math.Min(Math.Max(1, pageIndex), pageCount);
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("共{0}条 第{1}/{2}页 ", recordCount, pageIndex, pageCount);
            AppendPagerLink(sb, "首页", 1, pageIndex, urlFormat);
            AppendPagerLink(sb, "上一页", Math.Max(1, pageIndex - 1), pageIndex, urlFormat);
            // At most nine numbers, four either side: page 7 of 20 lists 3 to 11, while page 1
            // lists only 1 to 5.
            for (int i = Math.Max(1, pageIndex - 4); i <= Math.Min(pageCount, pageIndex + 4); i++)
                AppendPagerLink(sb, i.ToString(), i, pageIndex, urlFormat);
            AppendPagerLink(sb, "下一页", Math.Min(pageCount, pageIndex + 1), pageIndex, urlFormat);
            AppendPagerLink(sb, "尾页", pageCount, pageIndex, urlFormat);
            return sb.ToString();
        }

        private static void AppendPagerLink(StringBuilder sb, string text, int page, int pageIndex, string urlFormat)
        {
            // Links to the current page render as spans, so on page 1 the first and previous
            // entries are plain text.
            if (page == pageIndex)
                sb.AppendFormat("<span>{0}</span> ", text);
            else
                sb.AppendFormat("<a href=\"{0}\">{1}</a> ", string.Format(urlFormat, page), text);
        }

        /// <summary>
        /// 随机文件名: 时间 + 随机数 + suffix + 原文件的扩展名
        /// </summary>
        public static string GetRandomFilenameEx(string filename, string suffix)
        {
            // Random is not thread-safe, so concurrent requests share it under this lock.
            lock (_random)
            {
                // The name is a millisecond timestamp, a number from 1000 to 9999, the suffix,
                // then the lowercased extension: photo.JPG with _s ends in _s.jpg.
                return DateTime.Now.ToString("yyyyMMddHHmmssfff") + _random.Next(1000, 10000) + suffix + System.IO.Path.GetExtension(filename).ToLower();
            }
        }

        public static string[] SplitString(string str, string separator)
        {
            // Empty pieces are kept: "a,,b" split on "," gives three items.
            return str.Split(new string[] { separator }, StringSplitOptions.None);
        }

        public static bool StrIsNullOrEmpty(string str)
        {
            return str == null || str.Trim() == string.Empty;
        }
    }
}
