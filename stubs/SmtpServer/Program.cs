// Stand-in for an SMTP server: EHLO/HELO, AUTH LOGIN/PLAIN (any credentials), MAIL FROM, RCPT TO, DATA, RSET,
// NOOP, QUIT; each message is kept as <dir>/<timestamp>-<n>.eml: X-Envelope-To lines, then the raw DATA unstuffed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

class Program
{
    static string dir = "mail";
    static int counter;

    static void Main(string[] args)
    {
        int port = 2525;
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--port") port = int.Parse(args[i + 1]);
            if (args[i] == "--dir") dir = args[i + 1];
        }
        Directory.CreateDirectory(dir);
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("listening on 127.0.0.1:" + port);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            Task.Run(() => Serve(client));
        }
    }

    // Reads one line up to LF, without the CR LF; null at end of stream.
    static byte[] ReadLine(Stream s)
    {
        MemoryStream line = new MemoryStream();
        int b;
        while ((b = s.ReadByte()) != '\n')
        {
            if (b < 0) return line.Length == 0 ? null : line.ToArray();
            line.WriteByte((byte)b);
        }
        byte[] bytes = line.ToArray();
        return bytes.Length > 0 && bytes[bytes.Length - 1] == '\r' ? bytes[..^1] : bytes;
    }

    static void Serve(TcpClient client)
    {
        try
        {
            using (client)
            using (Stream s = new BufferedStream(client.GetStream()))
            {
                Action<string> reply = r => { byte[] b = Encoding.ASCII.GetBytes(r + "\r\n"); s.Write(b, 0, b.Length); s.Flush(); };
                string from = null;
                List<string> to = new List<string>();
                reply("220 localhost SMTP stand-in ready");
                byte[] raw;
                while ((raw = ReadLine(s)) != null)
                {
                    string line = Encoding.UTF8.GetString(raw);
                    string verb = (line.Length < 4 ? line : line.Substring(0, 4)).ToUpperInvariant();
                    if (verb == "EHLO") reply("250-localhost\r\n250-AUTH LOGIN PLAIN\r\n250 8BITMIME");
                    else if (verb == "HELO") reply("250 localhost");
                    else if (verb == "AUTH")
                    {
                        string[] p = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                        string mech = p.Length > 1 ? p[1].ToUpperInvariant() : "";
                        if (mech == "PLAIN")
                        {
                            if (p.Length < 3) { reply("334 "); ReadLine(s); }
                            // Credentials are read and discarded, so 235 always follows; a real
                            // server checks them and answers 535 when they are wrong.
                            reply("235 Authentication successful");
                        }
                        else if (mech == "LOGIN")
                        {
                            if (p.Length < 3) { reply("334 VXNlcm5hbWU6"); ReadLine(s); }
                            reply("334 UGFzc3dvcmQ6");
                            ReadLine(s);
                            reply("235 Authentication successful");
                        }
                        else reply("504 Unrecognized authentication type");
                    }
                    else if (verb == "MAIL") { from = Address(line); to.Clear(); reply("250 OK"); }
                    else if (verb == "RCPT")
                    {
                        if (from == null) reply("503 Need MAIL command");
                        else { to.Add(Address(line)); reply("250 OK"); }
                    }
                    else if (verb == "DATA")
                    {
                        if (to.Count == 0) { reply("503 Need RCPT command"); continue; }
                        reply("354 End data with <CR><LF>.<CR><LF>");
                        MemoryStream message = new MemoryStream();
                        foreach (string r in to) Write(message, Encoding.UTF8.GetBytes("X-Envelope-To: " + r));
                        while ((raw = ReadLine(s)) != null && !(raw.Length == 1 && raw[0] == '.'))
                            Write(message, raw.Length > 0 && raw[0] == '.' ? raw[1..] : raw);
                        string name = DateTime.Now.ToString("yyyyMMddHHmmssfff") + "-" + Interlocked.Increment(ref counter) + ".eml";
                        File.WriteAllBytes(Path.Combine(dir, name), message.ToArray());
                        from = null;
                        to.Clear();
                        reply("250 OK queued as " + name);
                    }
                    else if (verb == "RSET") { from = null; to.Clear(); reply("250 OK"); }
                    else if (verb == "NOOP") reply("250 OK");
                    else if (verb == "QUIT") { reply("221 Bye"); return; }
                    else reply("502 Command not implemented");
                }
            }
        }
        catch (IOException) { }
    }

    static void Write(MemoryStream m, byte[] line)
    {
        m.Write(line, 0, line.Length);
        m.WriteByte((byte)'\r');
        m.WriteByte((byte)'\n');
    }

    // The address between < and > after "MAIL FROM:" / "RCPT TO:" (parameters such as SIZE= are ignored).
    static string Address(string line)
    {
        int lt = line.IndexOf('<'), gt = line.IndexOf('>', lt + 1);
        if (lt >= 0 && gt > lt) return line.Substring(lt + 1, gt - lt - 1);
        string rest = line.Substring(line.IndexOf(':') + 1).Trim();
        int sp = rest.IndexOf(' ');
        return sp < 0 ? rest : rest.Substring(0, sp);
    }
}
