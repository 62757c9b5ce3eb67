/*
 * Strips HTML down to plain text with regular expressions, then decodes entities and trims.
 */
using System.Text.RegularExpressions;
using System.Web;

namespace BraleBex.Core.Common
{
    public class HtmlHelper
    {
        /// <summary>
        /// 去掉 HTML 标记, 得到纯文本; keepLineBreaks 为真时 br 与段落换成换行
        /// </summary>
        public static string Html2Text(string html, bool keepLineBreaks)
        {
            if (string.IsNullOrEmpty(html)) return string.Empty;
            // Script and style blocks go first with their contents, because the general tag
            // pattern below would leave their code behind as text.
            string text = Regex.Replace(html, @"<(script|style)[^>]*>.*?</\1>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            text = Regex.Replace(text, @"<br\s*/?>|</p>", keepLineBreaks ? "\n" : " ", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<[^>]*>", "");
            return HttpUtility.HtmlDecode(text).Trim();
        }
    }
}
