/*
 * Turns UBB markup in user text into HTML. The text is HTML-encoded first, then each rule in the
 * table rewrites its tag pair in order. Leftover bracket tags are dropped and newlines become br
 * tags.
 */
using System.Text.RegularExpressions;
using System.Web;

namespace BraleBex.Core.Common
{
    public class UBBHelper
    {
        private static readonly string[,] Rules = {
            { @"\[b\](.*?)\[/b\]", "<b>$1</b>" },
            { @"\[i\](.*?)\[/i\]", "<i>$1</i>" },
            { @"\[u\](.*?)\[/u\]", "<u>$1</u>" },
            { @"\[url\](https?://[^\[""]*?)\[/url\]", "<a href=\"$1\" target=\"_blank\">$1</a>" },
            { @"\[url=(https?://[^\]""]*?)\](.*?)\[/url\]", "<a href=\"$1\" target=\"_blank\">$2</a>" },
            { @"\[img\](https?://[^\[""]*?|/[^\[""]*?)\[/img\]", "<img src=\"$1\" alt=\"\" />" },
            { @"\[color=(#?\w+)\](.*?)\[/color\]", "<font color=\"$1\">$2</font>" },
            { @"\[size=(\d)\](.*?)\[/size\]", "<font size=\"$1\">$2</font>" },
            { @"\[quote\](.*?)\[/quote\]", "<blockquote>$1</blockquote>" },
        };

        /// <summary>
        /// 文本按 HTML 编码, UBB 标记换成 HTML, 其余不认识的 UBB 标记去掉, 换行变成 br
        /// </summary>
        public static string UBBToHTMLAndRemoveUBB(string ubb)
        {
            if (string.IsNullOrEmpty(ubb)) return string.Empty;
            // Encoding runs first, so typed HTML shows as text, while brackets pass through
            // unchanged for the rules below.
            string html = HttpUtility.HtmlEncode(ubb);
            for (int i = 0; i < Rules.GetLength(0); i++)
                html = Regex.Replace(html, Rules[i, 0], Rules[i, 1], RegexOptions.IgnoreCase | RegexOptions.Singleline);
            html = Regex.Replace(html, @"\[/?\w+(=[^\]]*)?\]", "");
            return html.Replace("\r\n", "\n").Replace("\n", "<br />");
        }
    }
}
