/*
 * Reads query-string and form values by name; missing values come back empty and non-integers come
 * back as the caller's default, never null.
 */
using System.Web;

namespace BraleBex.Core.Common
{
    /// <summary>
    /// 读取请求参数; 参数不存在时返回空字符串或默认值
    /// </summary>
    public class HYRequest
    {
        public static string GetQueryString(string name)
        {
            return HttpContext.Current.Request.QueryString[name] ?? string.Empty;
        }

        public static int GetQueryInt(string name, int defValue)
        {
            return ToInt(GetQueryString(name), defValue);
        }

        /// <summary>
        /// 先查地址栏参数, 再查表单
        /// </summary>
        public static string GetString(string name)
        {
            string value = GetQueryString(name);
            // An empty query value counts as missing, so ?id= falls back to the form's id.
            return value != string.Empty ? value : (HttpContext.Current.Request.Form[name] ?? string.Empty);
        }

        public static int GetInt(string name, int defValue)
        {
            return ToInt(GetString(name), defValue);
        }

        private static int ToInt(string value, int defValue)
        {
            int result;
            // Spaces around the number are trimmed: " 12 " gives 12, while "12a" or "99999999999"
            // gives defValue.
            return int.TryParse(value.Trim(), out result) ? result : defValue;
        }
    }
}
