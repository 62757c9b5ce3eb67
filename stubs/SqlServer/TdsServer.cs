// SQL Server stand-in for BraleBex: the network side of Microsoft SQL Server. Speaks TDS 7.4 (MS-TDS) to
// System.Data.SqlClient over TCP: PRELOGIN without encryption, LOGIN7 (user sa with the password given at start), SQL batches, RPC
// (sp_executesql with typed and OUTPUT parameters, proc_listPage), transaction manager requests and attention.
// Collation Chinese_PRC_CI_AS (LCID 0x0804), so varchar bytes are code page 936 (GBK) both ways.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn
{
    class TdsConnection : IOut
    {
        const byte DONE = 0xFD, DONEPROC = 0xFE, DONEINPROC = 0xFF;
        static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };
        static readonly Encoding Gbk = Encoding.GetEncoding(936), Uni = Encoding.Unicode;
        static readonly DateTime Base = new DateTime(1900, 1, 1);

        readonly TcpClient client; readonly NetworkStream ns; readonly int spid;
        Session S; int packetSize = 4096; byte packetId;
        MemoryStream ob = new MemoryStream();
        bool inProc, pending; ushort pStatus, pCmd; long pCount;
        byte[] msg; int pos;
        public static string Password = "";

        public TdsConnection(TcpClient c, int id) { client = c; ns = c.GetStream(); spid = id; }

        public void Run()
        {
            try
            {
                while (true)
                {
                    msg = ReadMessage(out byte type, out byte status); pos = 0;
                    if (msg == null) break;
                    // When the client asks to reset the connection, only NOCOUNT and the open
                    // transaction are reset here. Real SQL Server also restores SET options, drops
                    // temporary tables and clears other session state.
                    if ((status & 0x08) != 0 && S != null) Reset();
                    switch (type)
                    {
                        case 0x12: PreLogin(); break;
                        case 0x10: if (!Login()) return; break;
                        case 0x01: Batch(); break;
                        case 0x03: Rpc(); break;
                        case 0x0E: Tm(); break;
                        // This stub answers an attention at once with a DONE that carries the
                        // attention flag, and it does not cancel any work. Each batch has already
                        // run to completion on this thread before the next message is read.
                        case 0x06: WDone(DONE, 0x20, 0, 0); Flush(true); break;
                        default: return;
                    }
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            catch (Exception e) { Console.Error.WriteLine("connection " + spid + ": " + e); }
            finally { S?.Db?.Dispose(); client.Close(); }
        }

        void Reset()
        {
            S.NoCount = false;
            if (S.TranCount > 0) { S.TranCount = 0; try { Store.Exec(S.Db, "ROLLBACK"); } catch (Exception) { } }
        }

        // ---------- packets ----------
        byte[] ReadExact(int n)
        {
            var b = new byte[n]; int got = 0;
            while (got < n) { int r = ns.Read(b, got, n - got); if (r <= 0) return null; got += r; }
            return b;
        }

        byte[] ReadMessage(out byte type, out byte status)
        {
            var payload = new MemoryStream(); type = 0; status = 0; bool first = true;
            while (true)
            {
                var h = ReadExact(8);
                if (h == null) return null;
                if (first) { type = h[0]; status = h[1]; first = false; }
                var body = ReadExact(((h[2] << 8) | h[3]) - 8);
                if (body == null) return null;
                payload.Write(body, 0, body.Length);
                if ((h[1] & 0x01) != 0) return payload.ToArray();
            }
        }

        /// <summary>Sends the buffered tokens as full packets; with final, also the rest as the last packet.</summary>
        void Flush(bool final)
        {
            var data = ob.ToArray(); int max = packetSize - 8, off = 0;
            while (data.Length - off > max || (final && off < data.Length) || (final && data.Length == 0 && off == 0))
            {
                int n = Math.Min(max, data.Length - off); bool last = final && off + n == data.Length;
                var pkt = new byte[n + 8];
                pkt[0] = 0x04; pkt[1] = (byte)(last ? 1 : 0); pkt[2] = (byte)((n + 8) >> 8); pkt[3] = (byte)(n + 8);
                pkt[4] = (byte)(spid >> 8); pkt[5] = (byte)spid; pkt[6] = ++packetId; pkt[7] = 0;
                Buffer.BlockCopy(data, off, pkt, 8, n);
                ns.Write(pkt, 0, pkt.Length);
                off += n;
                if (last) break;
            }
            ob = new MemoryStream();
            ob.Write(data, off, data.Length - off);
        }

        void W(byte b) => ob.WriteByte(b);
        void W(byte[] b) => ob.Write(b, 0, b.Length);
        void W16(int v) { W((byte)v); W((byte)(v >> 8)); }
        void W32(int v) { W16(v); W16(v >> 16); }
        void W64(long v) { W32((int)v); W32((int)(v >> 32)); }
        void WB(string s) { W((byte)s.Length); W(Uni.GetBytes(s)); }
        void WUS(string s) { W16(s.Length); W(Uni.GetBytes(s)); }

        int R8() => msg[pos++];
        int R16() { int v = msg[pos] | msg[pos + 1] << 8; pos += 2; return v; }
        int R32() { int v = BitConverter.ToInt32(msg, pos); pos += 4; return v; }
        byte[] RBytes(int n) { var b = new byte[n]; Buffer.BlockCopy(msg, pos, b, 0, n); pos += n; return b; }
        string RBVar() => Uni.GetString(RBytes(R8() * 2));

        // ---------- tokens ----------
        void WDone(byte token, int status, int cmd, long count) { W(token); W16(status); W16(cmd); W64(count); }

        void FlushPending(bool final = false)
        {
            if (!pending) return;
            pending = false;
            WDone(inProc ? DONEINPROC : DONE, pStatus | (final ? 0 : 1), pCmd, pCount);
        }

        public void Done(bool count, ushort cmd, long rows)
        {
            FlushPending(); pending = true; pStatus = (ushort)(count ? 0x10 : 0); pCmd = cmd; pCount = rows;
        }

        public void Env(byte type, byte[] nv, byte[] ov)
        {
            FlushPending(); W(0xE3); W16(3 + nv.Length + ov.Length); W(type); W((byte)nv.Length); W(nv); W((byte)ov.Length); W(ov);
        }

        public void Env(byte type, string nv, string ov)
        {
            FlushPending(); W(0xE3); W16(3 + 2 * (nv.Length + ov.Length)); W(type); WB(nv); WB(ov);
        }

        void WError(SqlError e, int cls = 16)
        {
            FlushPending();
            string server = "127.0.0.1";
            W(0xAA); W16(4 + 1 + 1 + 2 + e.Message.Length * 2 + 1 + server.Length * 2 + 1 + 4);
            W32(e.Number); W(1); W((byte)cls); WUS(e.Message); WB(server); WB(""); W32(1);
        }

        public void Columns(List<ColMeta> cols)
        {
            FlushPending();
            W(0x81); W16(cols.Count); rowTypes = cols.Select(c => c.T).ToList();
            // every column is sent as nullable: the client reads non-nullable ones as the fixed-length types
            foreach (var c in cols) { W32(0); W16(1 | (c.Ident ? 0x10 : 0)); WType(c.T); WB(c.Name); }
        }

        public void Row(object[] vals)
        {
            W(0xD1);
            for (int i = 0; i < vals.Length; i++) WValue(rowTypes[i], vals[i]);
            if (ob.Length > 65536) Flush(false);
        }
        List<TType> rowTypes;

        void WType(TType t)
        {
            if (t.IsInt) { W(0x26); W((byte)(t.N == "tinyint" ? 1 : t.N == "smallint" ? 2 : t.N == "bigint" ? 8 : 4)); }
            else if (t.IsBit) { W(0x68); W(1); }
            else if (t.IsDt) { W(0x6F); W(8); }
            else if (t.IsDec) { W(0x6A); W(17); W((byte)Math.Max(1, Math.Min(38, t.P))); W((byte)t.S); }
            else if (t.IsFlt) { W(0x6D); W(8); }
            else if (t.IsStr && !t.IsUni && t.L > 0 && t.L <= 8000) { W(0xA7); W16(t.L); W(Collation); }
            else if (t.IsStr && !t.IsUni) { W(0xA7); W16(0xFFFF); W(Collation); }
            else if (t.L > 0 && t.L <= 4000) { W(0xE7); W16(t.L * 2); W(Collation); }
            else { W(0xE7); W16(0xFFFF); W(Collation); }
        }

        /// <summary>Writes a value (in its SQLite form) as TYPE_VARBYTE for the type WType wrote.</summary>
        void WValue(TType t, object v)
        {
            bool nul = Val.IsNull(v);
            bool plp = !(t.IsNum || t.IsDt) && (t.IsUni ? !(t.L > 0 && t.L <= 4000) : !(t.L > 0 && t.L <= 8000));
            if (nul)
            {
                if (t.IsNum || t.IsDt) W(0); else if (plp) W64(-1); else W16(0xFFFF);
                return;
            }
            if (t.IsBit) { W(1); W((byte)(Val.ToLong(v) != 0 ? 1 : 0)); }
            else if (t.IsInt)
            {
                long x = Val.ToLong(v); int n = t.N == "tinyint" ? 1 : t.N == "smallint" ? 2 : t.N == "bigint" ? 8 : 4;
                W((byte)n); for (int i = 0; i < n; i++) W((byte)(x >> (8 * i)));
            }
            else if (t.IsDt)
            {
                var d = Val.ParseDt(v);
                int days = (d.Date - Base).Days;
                long ticks = (long)(d.TimeOfDay.Ticks / (double)TimeSpan.TicksPerMillisecond * 0.3 + 0.5);
                if (ticks >= 25920000) { ticks = 0; days++; }
                W(8); W32(days); W32((int)ticks);
            }
            else if (t.IsDec)
            {
                decimal m = Math.Round(v is string s ? decimal.Parse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture) : Convert.ToDecimal(v), t.S);
                var mag = BigInteger.Parse(Math.Abs(m).ToString("F" + t.S, System.Globalization.CultureInfo.InvariantCulture).Replace(".", ""));
                var bytes = mag.ToByteArray(); var b16 = new byte[16];
                Buffer.BlockCopy(bytes, 0, b16, 0, Math.Min(16, bytes.Length));
                W(17); W((byte)(m >= 0 ? 1 : 0)); W(b16);
            }
            else if (t.IsFlt) { W(8); W(BitConverter.GetBytes(Val.ToDouble(v))); }
            else
            {
                string s = v is byte[] raw ? Gbk.GetString(raw) : v is double dd ? dd.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
                var b = t.IsUni || !t.IsStr ? Uni.GetBytes(s) : Gbk.GetBytes(s);
                if (plp) { W64(b.Length); if (b.Length > 0) { W32(b.Length); W(b); } W32(0); }
                else { W16(b.Length); W(b); }
            }
        }

        // ---------- requests ----------
        void PreLogin()
        {
            // VERSION 11.0.3128, ENCRYPTION NOT_SUP, INSTOPT, MARS off
            byte[][] opts = { new byte[] { 11, 0, 0x0C, 0x38, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[] { 0 } };
            // Encryption is always answered as not supported, so no TLS is negotiated. SQL Server
            // can encrypt the login or the whole connection.
            byte[] ids = { 0, 1, 2, 4 };
            int off = ids.Length * 5 + 1;
            for (int i = 0; i < ids.Length; i++) { W(ids[i]); W((byte)(off >> 8)); W((byte)off); W((byte)(opts[i].Length >> 8)); W((byte)opts[i].Length); off += opts[i].Length; }
            W(0xFF);
            foreach (var o in opts) W(o);
            Flush(true);
        }

        bool Login()
        {
            string Str(int at) { int o = msg[at] | msg[at + 1] << 8, l = msg[at + 2] | msg[at + 3] << 8; return Uni.GetString(msg, o, l * 2); }
            int size = BitConverter.ToInt32(msg, 8);
            packetSize = size < 512 || size > 32767 ? 4096 : size;
            string user = Str(40), db = Str(68);
            // LOGIN7 obfuscates the password: each byte XORed with 0xA5 after its nibbles were swapped.
            for (int i = 0, o = msg[44] | msg[45] << 8; i < (msg[46] | msg[47] << 8) * 2; i++)
            { int b = msg[o + i] ^ 0xA5; msg[o + i] = (byte)(b << 4 | b >> 4); }
            // This stub accepts only the sa login with the password given on the command line. SQL
            // Server checks against every login defined on the server.
            if (!user.Equals("sa", StringComparison.OrdinalIgnoreCase) || Str(44) != Password)
            {
                WError(new SqlError(18456, "Login failed for user '" + user + "'."), 14); WDone(DONE, 2, 0, 0); Flush(true); return false;
            }
            // Only an empty name, BraleBex or master can be opened here. SQL Server opens any
            // database on the instance that the login may use.
            if (db == "" || db.Equals("BraleBex", StringComparison.OrdinalIgnoreCase)) db = "BraleBex";
            else if (db.Equals("master", StringComparison.OrdinalIgnoreCase)) db = "master";
            else
            {
                WError(new SqlError(4060, "Cannot open database \"" + db + "\" requested by the login. The login failed."), 11); WDone(DONE, 2, 0, 0); Flush(true); return false;
            }
            S = new Session { Db = Store.Open(), Spid = spid, Database = db };
            Env(1, db, "master");
            Env(7, Collation, new byte[0]);
            Env(2, "us_english", "");
            string prog = "Microsoft SQL Server";
            // LOGINACK always reports TDS 7.4 and program version 11.0.3128, whatever the client
            // asked for.
            W(0xAD); W16(1 + 4 + 1 + prog.Length * 2 + 4); W(1); W(new byte[] { 0x74, 0x00, 0x00, 0x04 }); WB(prog); W(new byte[] { 11, 0, 0x0C, 0x38 });
            Env(4, packetSize.ToString(), "4096");
            WDone(DONE, 0, 0, 0);
            Flush(true);
            return true;
        }

        void Batch()
        {
            pos = BitConverter.ToInt32(msg, 0);
            string sql = Uni.GetString(msg, pos, msg.Length - pos);
            inProc = false; SqlError err = null;
            try { new Engine(S, this).RunBatch(sql); } catch (Exception e) { err = Engine.Map(e); }
            End(err);
        }

        void End(SqlError err)
        {
            if (err != null) { WError(err); WDone(DONE, 2, 0, 0); }
            else if (pending) FlushPending(true);
            else WDone(DONE, 0, 0, 0);
            Flush(true);
        }

        void Tm()
        {
            pos = BitConverter.ToInt32(msg, 0);
            int req = R16();
            inProc = false; SqlError err = null; var eng = new Engine(S, this);
            try
            {
                switch (req)
                {
                    case 5: eng.Begin(); break;
                    case 7: case 8:
                        if (req == 7) eng.Commit(); else eng.Rollback();
                        if (pos < msg.Length) { RBVar(); if (pos < msg.Length && (R8() & 1) != 0) eng.Begin(); }
                        break;
                    // A save-transaction request is accepted and ignored in this stub. The
                    // savepoint name that comes with a commit or rollback is read and dropped, so
                    // it never reaches Rollback. SQL Server saves the named savepoint and rolls
                    // back to it.
                    case 9: break;
                    default: throw new SqlError(50000, "Transaction manager request " + req + " is not supported.");
                }
            }
            catch (Exception e) { err = Engine.Map(e); }
            End(err);
        }

        void Rpc()
        {
            pos = BitConverter.ToInt32(msg, 0);
            int nl = R16();
            string name = nl == 0xFFFF ? (R16() == 10 ? "sp_executesql" : "?") : Uni.GetString(RBytes(nl * 2));
            R16();
            var ps = new List<Var>(); SqlError err = null;
            try
            {
                while (pos < msg.Length && msg[pos] != 0x80 && msg[pos] != 0xFF && msg[pos] != 0xFE)
                {
                    string pn = RBVar(); int st = R8();
                    var (t, v) = ReadParam();
                    ps.Add(new Var { Name = pn, T = t, V = Val.ToDb(v), Out = (st & 1) != 0, Ordinal = ps.Count });
                }
            }
            catch (Exception e) { err = Engine.Map(e); }
            inProc = true;
            string proc = name.Split('.').Last().Trim('[', ']').ToLowerInvariant();
            if (err == null)
                try
                {
                    if (proc == "sp_executesql")
                    {
                        var vars = ps.Skip(2).ToDictionary(p => p.Name.ToLowerInvariant());
                        new Engine(S, this, vars).RunBatch(ps.Count > 0 ? Convert.ToString(ps[0].V) ?? "" : "");
                    }
                    else if (proc == "proc_listpage") new Engine(S, this).ListPage(ps.ToDictionary(p => p.Name.ToLowerInvariant()));
                    else throw new SqlError(2812, "Could not find stored procedure '" + name + "'.");
                }
                catch (Exception e) { err = Engine.Map(e); }
            FlushPending();
            if (err != null) WError(err);
            else
            {
                W(0x79); W32(0);
                foreach (var p in ps.Where(p => p.Out))
                {
                    W(0xAC); W16(p.Ordinal); WB(p.Name); W(1); W32(0); W16(1); WType(p.T); WValue(p.T, p.V);
                }
            }
            WDone(DONEPROC, err != null ? 2 : 0, 0, 0);
            inProc = false;
            Flush(true);
        }

        /// <summary>Reads one RPC parameter's TYPE_INFO and value (MS-TDS 2.2.5.4 / 2.2.6.6).</summary>
        (TType, object) ReadParam()
        {
            int tt = R8();
            switch (tt)
            {
                case 0x26: case 0x68: case 0x6F: case 0x6D: case 0x6E: case 0x24:
                    {
                        int ml = R8(), l = R8();
                        TType t = tt == 0x26 ? new TType(ml == 1 ? "tinyint" : ml == 2 ? "smallint" : ml == 8 ? "bigint" : "int")
                            : tt == 0x68 ? TType.Bit : tt == 0x6F ? TType.DateTime : tt == 0x6D ? TType.Float : tt == 0x6E ? new TType("money", 0, 19, 4) : new TType("nvarchar", 36);
                        if (l == 0) return (t, null);
                        return (t, Fixed(tt, l));
                    }
                case 0x30: return (new TType("tinyint"), Fixed(0x26, 1));
                case 0x34: return (new TType("smallint"), Fixed(0x26, 2));
                case 0x38: return (TType.Int, Fixed(0x26, 4));
                case 0x7F: return (TType.BigInt, Fixed(0x26, 8));
                case 0x32: return (TType.Bit, Fixed(0x68, 1));
                case 0x3D: return (TType.DateTime, Fixed(0x6F, 8));
                case 0x3A: return (TType.DateTime, Fixed(0x6F, 4));
                case 0x3E: return (TType.Float, Fixed(0x6D, 8));
                case 0x3B: return (TType.Float, Fixed(0x6D, 4));
                case 0x1F: return (TType.NullLit, null);
                case 0x6A: case 0x6C: case 0x37: case 0x3F:
                    {
                        R8(); int prec = R8(), scale = R8(), l = R8();
                        var t = new TType("decimal", 0, prec, scale);
                        if (l == 0) return (t, null);
                        bool positive = R8() == 1;
                        var mag = new BigInteger(RBytes(l - 1).Concat(new byte[] { 0 }).ToArray());
                        decimal d = (decimal)mag / (decimal)BigInteger.Pow(10, scale);
                        return (t, positive ? d : -d);
                    }
                case 0xA7: case 0xAF: case 0xE7: case 0xEF: case 0xA5: case 0xAD:
                    {
                        int ml = R16(); bool ch = tt != 0xA5 && tt != 0xAD, uni = tt == 0xE7 || tt == 0xEF;
                        if (ch) RBytes(5);
                        var t = new TType(uni ? "nvarchar" : ch ? "varchar" : "varbinary", ml == 0xFFFF ? -1 : uni ? ml / 2 : ml);
                        byte[] b;
                        if (ml == 0xFFFF) b = ReadPlp();
                        else { int l = R16(); b = l == 0xFFFF ? null : RBytes(l); }
                        return (t, b == null ? null : !ch ? (object)b : uni ? Uni.GetString(b) : Gbk.GetString(b));
                    }
                case 0x23: case 0x63: case 0x22:
                    {
                        R32(); if (tt != 0x22) RBytes(5);
                        var t = new TType(tt == 0x63 ? "ntext" : tt == 0x23 ? "text" : "image", -1);
                        int l = R32();
                        if (l == -1) return (t, null);
                        var b = RBytes(l);
                        return (t, tt == 0x22 ? (object)b : tt == 0x63 ? Uni.GetString(b) : Gbk.GetString(b));
                    }
            }
            // Types not handled above, such as date, time, datetime2, datetimeoffset, xml and
            // table-valued parameters, are refused here with error 8009. SQL Server accepts them.
            throw new SqlError(8009, "The parameter type 0x" + tt.ToString("X2") + " is not supported by this server.");
        }

        object Fixed(int tt, int l)
        {
            switch (tt)
            {
                case 0x26: { long v = l == 1 ? msg[pos] : l == 2 ? BitConverter.ToInt16(msg, pos) : l == 4 ? BitConverter.ToInt32(msg, pos) : BitConverter.ToInt64(msg, pos); pos += l; return v; }
                case 0x68: return R8() != 0;
                case 0x6F:
                    if (l == 4) { int dd = R16(), mm = R16(); return Base.AddDays(dd).AddMinutes(mm); }
                    { int days = R32(); uint t = (uint)R32(); return Base.AddDays(days).AddMilliseconds((long)(t / 0.3 + 0.5)); }
                case 0x6D: { double v = l == 4 ? BitConverter.ToSingle(msg, pos) : BitConverter.ToDouble(msg, pos); pos += l; return v; }
                case 0x6E:
                    if (l == 4) return R32() / 10000m;
                    { long hi = R32(); long lo = (uint)R32(); return ((hi << 32) | lo) / 10000m; }
                default: return new Guid(RBytes(16)).ToString();
            }
        }

        byte[] ReadPlp()
        {
            ulong total = BitConverter.ToUInt64(msg, pos); pos += 8;
            if (total == ulong.MaxValue) return null;
            var b = new MemoryStream();
            while (true) { int cl = R32(); if (cl == 0) break; b.Write(msg, pos, cl); pos += cl; }
            return b.ToArray();
        }
    }
}
