/*
 * A small browser for the tests, built on HttpWebRequest with one cookie container per instance,
 * so a login's cookie carries into later calls on the same WebSession. Each Send stores the
 * status, final URL and body of the last response. Post builds the form from the HTML of that last
 * page, overlays the fields given and the button pressed, and posts to the form's action resolved
 * against the current URL. So a Get of the page must come before Post or PostBack. Passing files
 * switches the body from URL-encoded to multipart.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace BraleBex.Tests.Support
{
    /// <summary>
    /// A browser for the tests: keeps cookies, follows redirects, and posts Web Forms forms with
    /// their hidden fields, the values already in the form, and the button pressed.
    /// </summary>
    public class WebSession
    {
        /// <summary>
        /// Read once per test process; falls back to the local address when BRALEBEX_URL is unset.
        /// </summary>
        public static readonly string BaseUrl = Environment.GetEnvironmentVariable("BRALEBEX_URL") ?? "http://127.0.0.1:8080";
        private readonly CookieContainer _cookies = new CookieContainer();

        /// <summary>
        /// These three are overwritten by every Send, and hold error pages and their status codes
        /// too.
        /// </summary>
        public string Html { get; private set; }
        public string Url { get; private set; }
        public int Status { get; private set; }

        public string Get(string path)
        {
            return Send(Absolute(path), "GET", null, null);
        }

        /// <summary>Logs in through login.aspx; true when the site sent us on to the member centre.</summary>
        public bool Login(string username, string password)
        {
            Get("/login.aspx");
            Post(new Dictionary<string, string> { { "txtusername", username }, { "txtpassword", password } }, "btnLogin");
            // True only when the final URL after redirects contains /member/.
            return Url.Contains("/member/");
        }

        /// <summary>Posts the form of the page last fetched, pressing the button named (null: none).</summary>
        public string Post(IDictionary<string, string> fields, string button, IDictionary<string, string> files = null)
        {
            // Starting from the page's own values posts back the hidden fields such as viewstate,
            // which Web Forms needs to accept the post.
            Dictionary<string, string> form = FormValues(Html);
            if (fields != null)
                foreach (KeyValuePair<string, string> f in fields) form[f.Key] = f.Value;
            // The regex expects name before value in the button tag; if it finds none, the button
            // posts an empty value.
            if (button != null) form[button] = Regex.Match(Html, "name=\"" + Regex.Escape(button) + "\"[^>]*value=\"([^\"]*)\"").Groups[1].Value;
            // The action is HTML-decoded (&amp;) and resolved against the current Url; an empty
            // action posts back to the current page.
            string action = WebUtility.HtmlDecode(Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value);
            return Send(new Uri(new Uri(Url), action).ToString(), "POST", form, files);
        }

        /// <summary>A __doPostBack(target, argument) from the page last fetched: link buttons, grid commands, the pager.</summary>
        public string PostBack(string target, string argument = "", IDictionary<string, string> fields = null)
        {
            // Copies the caller's fields so adding the event keys leaves their dictionary
            // untouched.
            Dictionary<string, string> all = new Dictionary<string, string>(fields ?? new Dictionary<string, string>());
            all["__EVENTTARGET"] = target;
            all["__EVENTARGUMENT"] = argument;
            // No button is pressed; the server raises the event named in __EVENTTARGET instead.
            return Post(all, null);
        }

        /// <summary>The __doPostBack target of the first link or button in the page after the text given.</summary>
        public string PostBackTargetAfter(string text)
        {
            int at = Html.IndexOf(text, StringComparison.Ordinal);
            // Matches both the HTML-encoded quote (&#39;) and the plain quote form. When the text
            // is absent, IndexOf gives -1 and the search starts at the top.
            Match m = Regex.Match(Html.Substring(Math.Max(0, at)), @"__doPostBack\(&#39;([^&]*)&#39;|__doPostBack\('([^']*)'");
            // Takes the encoded-quote group when it has text, else the plain one; with no match at
            // all the result is empty.
            return m.Groups[1].Success && m.Groups[1].Value != "" ? m.Groups[1].Value : m.Groups[2].Value;
        }

        private static Dictionary<string, string> FormValues(string html)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(html, @"<input\s[^>]*>", RegexOptions.IgnoreCase))
            {
                string type = Attr(m.Value, "type").ToLower();
                string name = Attr(m.Value, "name");
                // Buttons are skipped because only the one named to Post is sent, and file inputs
                // are skipped because they travel in files.
                if (name == "" || type == "submit" || type == "button" || type == "image" || type == "file") continue;
                // Unchecked checkboxes and radios are not sent, as in a browser.
                if ((type == "checkbox" || type == "radio") && !Regex.IsMatch(m.Value, @"\schecked", RegexOptions.IgnoreCase)) continue;
                // A checked checkbox without a value posts on, as browsers do.
                form[name] = type == "checkbox" && Attr(m.Value, "value") == "" ? "on" : Attr(m.Value, "value");
            }
            foreach (Match m in Regex.Matches(html, @"<textarea\s[^>]*name=""([^""]*)""[^>]*>(.*?)</textarea>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
                form[WebUtility.HtmlDecode(m.Groups[1].Value)] = WebUtility.HtmlDecode(m.Groups[2].Value.TrimStart('\r', '\n'));
            foreach (Match m in Regex.Matches(html, @"<select\s[^>]*name=""([^""]*)""[^>]*>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                // The two alternatives cover selected before or after value. The fallback adds an
                // empty group 2 so that one concatenation below serves every case, since only one
                // of the two groups has text.
                Match option = Regex.Match(m.Groups[2].Value, @"<option[^>]*selected[^>]*value=""([^""]*)""|<option[^>]*value=""([^""]*)""[^>]*selected", RegexOptions.IgnoreCase);
                if (!option.Success) option = Regex.Match(m.Groups[2].Value, @"<option[^>]*value=""([^""]*)""()", RegexOptions.IgnoreCase);
                // A select without any option posts nothing.
                if (option.Success) form[WebUtility.HtmlDecode(m.Groups[1].Value)] = WebUtility.HtmlDecode(option.Groups[1].Value + option.Groups[2].Value);
            }
            return form;
        }

        private static string Attr(string tag, string name)
        {
            // Only finds double-quoted attributes preceded by whitespace; a missing attribute
            // gives an empty string.
            return WebUtility.HtmlDecode(Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"", RegexOptions.IgnoreCase).Groups[1].Value);
        }

        private string Absolute(string path)
        {
            // A path starting with http is used as is, which lets NextPageLink's absolute URLs
            // pass through.
            return path.StartsWith("http") ? path : BaseUrl + path;
        }

        private string Send(string url, string method, IDictionary<string, string> form, IDictionary<string, string> files)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            request.CookieContainer = _cookies;
            // Redirects are followed, so Url and Status describe the final page.
            request.AllowAutoRedirect = true;
            request.Timeout = 120000;
            if (form != null)
            {
                byte[] body;
                if (files == null)
                {
                    StringBuilder sb = new StringBuilder();
                    // Keys and values are URL-encoded as UTF-8; a null value posts as empty.
                    foreach (KeyValuePair<string, string> f in form)
                        sb.Append(sb.Length == 0 ? "" : "&").Append(WebUtility.UrlEncode(f.Key)).Append('=').Append(WebUtility.UrlEncode(f.Value ?? ""));
                    body = Encoding.UTF8.GetBytes(sb.ToString());
                    request.ContentType = "application/x-www-form-urlencoded";
                }
                else
                {
                    // A GUID in the boundary makes it unlikely to occur inside a field or file.
                    string boundary = "----bralebex" + Guid.NewGuid().ToString("N");
                    MemoryStream ms = new MemoryStream();
                    foreach (KeyValuePair<string, string> f in form)
                        Write(ms, "--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Key + "\"\r\n\r\n" + f.Value + "\r\n");
                    foreach (KeyValuePair<string, string> f in files) // field name -> local file path ("" posts an empty file input)
                    {
                        Write(ms, "--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Key + "\"; filename=\"" + Path.GetFileName(f.Value) + "\"\r\nContent-Type: " + ContentType(f.Value) + "\r\n\r\n");
                        // An empty path writes the part's headers with no bytes, as a browser does
                        // for an empty file input.
                        if (f.Value != "") { byte[] data = File.ReadAllBytes(f.Value); ms.Write(data, 0, data.Length); }
                        Write(ms, "\r\n");
                    }
                    Write(ms, "--" + boundary + "--\r\n");
                    body = ms.ToArray();
                    request.ContentType = "multipart/form-data; boundary=" + boundary;
                }
                request.ContentLength = body.Length;
                using (Stream s = request.GetRequestStream()) s.Write(body, 0, body.Length);
            }
            HttpWebResponse response;
            try { response = (HttpWebResponse)request.GetResponse(); }
            catch (WebException e) when (e.Response != null) { response = (HttpWebResponse)e.Response; }
            // Disposing the response frees its connection for the next request to the same host.
            using (response)
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                Status = (int)response.StatusCode;
                Url = response.ResponseUri.ToString();
                Html = reader.ReadToEnd();
            }
            return Html;
        }

        private static string ContentType(string file)
        {
            // Unknown extensions are sent as application/octet-stream.
            switch (Path.GetExtension(file).ToLower())
            {
                case ".jpg": case ".jpeg": return "image/jpeg";
                case ".gif": return "image/gif";
                case ".png": return "image/png";
                default: return "application/octet-stream";
            }
        }

        private static void Write(Stream s, string text)
        {
            byte[] b = Encoding.UTF8.GetBytes(text);
            s.Write(b, 0, b.Length);
        }
    }
}
