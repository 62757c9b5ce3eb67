// SQL Server stand-in for BraleBex: entry point of the Microsoft SQL Server stand-in. Creates the SQLite database
// from the schema script when it does not exist yet, then serves TDS on 127.0.0.1 (one thread per connection).
// Usage: SqlServer --port 14330 --data <folder> --schema <BraleBex.sql> --password <sa's password>
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            int port = 14330; string data = "data", schema = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                else if (args[i] == "--data") data = args[i + 1];
                else if (args[i] == "--schema") schema = args[i + 1];
                else if (args[i] == "--password") TdsConnection.Password = args[i + 1];
                else { Console.Error.WriteLine("usage: SqlServer --port N --data DIR --schema FILE --password PWD"); return 2; }
            }
            Directory.CreateDirectory(data);
            string db = Path.Combine(Path.GetFullPath(data), "BraleBex.db");
            if (File.Exists(db)) Store.FilePath = db;
            else
            {
                if (schema != null && !File.Exists(schema)) { Console.Error.WriteLine("schema script not found: " + schema); return 1; }
                Store.Create(db, schema);
            }
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("listening on 127.0.0.1:" + port);
            int spid = 50;
            while (true)
            {
                var c = listener.AcceptTcpClient();
                c.NoDelay = true;
                int id = Interlocked.Increment(ref spid);
                new Thread(() => new TdsConnection(c, id).Run()) { IsBackground = true }.Start();
            }
        }
    }
}
