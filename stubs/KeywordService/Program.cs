// Stand-in for keyword.discuz.com's related-keyword service: answers GET /related_kw.html?title=... (plain or
// proxy-style with an absolute URI) with <total_response><keyword><result><item>..</item></result></keyword></total_response>,
// the keywords computed from the title.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;

class Program
{
    const int MaxKeywords = 10;

    static void Main(string[] args)
    {
        int port = 18081;
        for (int i = 0; i + 1 < args.Length; i++)
            if (args[i] == "--port") port = int.Parse(args[i + 1]);
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("listening on 127.0.0.1:" + port);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            Task.Run(() => Serve(client));
        }
    }

    static void Serve(TcpClient client)
    {
        try
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                string requestLine = reader.ReadLine();
                if (string.IsNullOrEmpty(requestLine)) return;
                string line;
                while (!string.IsNullOrEmpty(line = reader.ReadLine())) { } // headers are not needed
                string[] parts = requestLine.Split(' ');
                string target = parts.Length > 1 ? parts[1] : "/";
                // A proxy-style request carries the absolute URI; keep only the path and query.
                if (target.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
                {
                    int slash = target.IndexOf('/', 7);
                    target = slash < 0 ? "/" : target.Substring(slash);
                }
                int q = target.IndexOf('?');
                string path = q < 0 ? target : target.Substring(0, q);
                string status = "200 OK", body;
                if (parts[0] != "GET" || path != "/related_kw.html")
                {
                    status = "404 Not Found";
                    body = "not found";
                }
                else
                {
                    string title = Query(q < 0 ? "" : target.Substring(q + 1), "title");
                    XElement result = new XElement("result");
                    foreach (string kw in Keywords(title))
                        result.Add(new XElement("item", new XElement("kw", new XCData(kw))));
                    body = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n"
                        + new XElement("total_response", new XElement("keyword", result)).ToString();
                }
                byte[] content = Encoding.UTF8.GetBytes(body);
                byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: text/xml; charset=utf-8\r\nContent-Length: "
                    + content.Length + "\r\nConnection: close\r\n\r\n");
                stream.Write(head, 0, head.Length);
                stream.Write(content, 0, content.Length);
            }
        }
        catch (IOException) { }
    }

    static string Query(string query, string name)
    {
        foreach (string pair in query.Split('&'))
        {
            int eq = pair.IndexOf('=');
            if (eq > 0 && pair.Substring(0, eq) == name) return WebUtility.UrlDecode(pair.Substring(eq + 1));
        }
        return "";
    }

    static bool IsHan(char c) { return (c >= '\u4e00' && c <= '\u9fff') || (c >= '\u3400' && c <= '\u4dbf'); }

    /// <summary>
    /// Words of letters/digits as they are; runs of Chinese characters cut into 2-character terms (an odd last
    /// character pairs with the one before it). Single characters are dropped; duplicates removed, order kept.
    /// </summary>
    static List<string> Keywords(string title)
    {
        List<string> terms = new List<string>();
        int i = 0;
        while (i < title.Length)
        {
            int start = i;
            if (IsHan(title[i]))
            {
                while (i < title.Length && IsHan(title[i])) i++;
                for (int k = start; k + 1 < i; k += 2) terms.Add(title.Substring(k, 2));
                if ((i - start) % 2 == 1 && i - start > 1) terms.Add(title.Substring(i - 2, 2));
            }
            else if (char.IsLetterOrDigit(title[i]))
            {
                while (i < title.Length && char.IsLetterOrDigit(title[i]) && !IsHan(title[i])) i++;
                if (i - start > 1) terms.Add(title.Substring(start, i - start));
            }
            else i++;
        }
        List<string> keywords = new List<string>();
        HashSet<string> seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (string t in terms)
            if (keywords.Count < MaxKeywords && seen.Add(t)) keywords.Add(t);
        return keywords;
    }
}
