// SQL Server stand-in for BraleBex: the database engine side of Microsoft SQL Server. Runs parsed T-SQL statements
// against one SQLite file (per client connection one SQLite connection), keeps the declared column types and the
// SQL Server 2000 catalog (sysobjects, syscolumns, ...) in that file, runs proc_listPage natively, and implements
// transactions, BACKUP DATABASE and RESTORE DATABASE.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    class Var { public string Name; public TType T; public object V; public bool Out; public int Ordinal; }

    class Session
    {
        public SqliteConnection Db; public object Identity; public long RowCount, TranId; public bool NoCount;
        public int TranCount, Spid; public string Database = "BraleBex";
    }

    interface IOut
    {
        void Columns(List<ColMeta> cols);
        void Row(object[] vals);
        void Done(bool count, ushort cmd, long rows);
        void Env(byte type, byte[] newValue, byte[] oldValue);
        void Env(byte type, string newValue, string oldValue);
    }

    class NullOut : IOut
    {
        public void Columns(List<ColMeta> cols) { }
        public void Row(object[] vals) { }
        public void Done(bool count, ushort cmd, long rows) { }
        public void Env(byte type, byte[] n, byte[] o) { }
        public void Env(byte type, string n, string o) { }
    }

    /// <summary>Values as SQLite keeps them: long, double, string (datetime as "yyyy-MM-dd HH:mm:ss.fff"), byte[], null.</summary>
    static class Val
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        /// <summary>
        /// Datetimes are kept as text with whole milliseconds, so 12:00:00.001 stays as written,
        /// unlike SQL Server's datetime, which rounds to steps of .000, .003 or .007 seconds.
        /// </summary>
        public const string DtFmt = "yyyy-MM-dd HH:mm:ss.fff";
        public static string Fmt(DateTime d) => d.ToString(DtFmt, Inv);
        public static bool IsNull(object v) => v == null || v is DBNull;

        public static DateTime ParseDt(object v)
        {
            if (v is DateTime dt) return dt;
            if (v is long || v is double) return new DateTime(1900, 1, 1).AddDays(Convert.ToDouble(v, Inv));
            string s = Convert.ToString(v, Inv).Trim();
            if (DateTime.TryParseExact(s, DtFmt, Inv, DateTimeStyles.None, out dt)) return dt;
            if (DateTime.TryParseExact(s, new[] { "yyyyMMdd", "yyyyMMdd HH:mm:ss", "yyyyMMdd HH:mm" }, Inv, DateTimeStyles.None, out dt)) return dt;
            if (DateTime.TryParse(s, Inv, DateTimeStyles.AllowWhiteSpaces, out dt)) return dt;
            throw new SqlError(241, "Conversion failed when converting datetime from character string.");
        }

        /// <summary>A .NET value (from a TDS parameter) in its SQLite form.</summary>
        public static object ToDb(object v)
        {
            switch (v)
            {
                case null: case DBNull _: return null;
                case bool b: return b ? 1L : 0L;
                case byte _: case short _: case int _: case long _: return Convert.ToInt64(v, Inv);
                case decimal d: return (double)d;
                case float f: return (double)f;
                case double _: case string _: case byte[] _: return v;
                case DateTime dt: return Fmt(dt);
            }
            return Convert.ToString(v, Inv);
        }

        public static long ToLong(object v)
        {
            if (v is long l) return l;
            if (v is double d) return (long)Math.Truncate(d);
            if (v is string s)
            {
                if (bool.TryParse(s, out bool b)) return b ? 1 : 0;
                if (long.TryParse(s.Trim(), NumberStyles.Integer, Inv, out l)) return l;
                if (double.TryParse(s, NumberStyles.Float, Inv, out d)) return (long)Math.Truncate(d);
                throw new SqlError(245, "Conversion failed when converting the varchar value '" + s + "' to data type int.");
            }
            return Convert.ToInt64(v, Inv);
        }

        public static double ToDouble(object v)
        {
            if (v is string s)
                return double.TryParse(s, NumberStyles.Float, Inv, out double d) ? d : throw new SqlError(8114, "Error converting data type varchar to numeric.");
            return Convert.ToDouble(v, Inv);
        }

        /// <summary>A value from SQLite in the form a variable of type t holds.</summary>
        public static object Coerce(object v, TType t)
        {
            if (IsNull(v)) return null;
            if (t.IsBit) return ToLong(v) != 0 ? 1L : 0L;
            if (t.IsInt) return ToLong(v);
            if (t.IsDec) return Math.Round(ToDouble(v), t.S);
            if (t.IsFlt) return ToDouble(v);
            if (t.IsDt) return Fmt(ParseDt(v));
            if (t.IsStr) return v is double d ? d.ToString("R", Inv) : Convert.ToString(v, Inv);
            return v;
        }

        public static long DateDiff(string part, DateTime a, DateTime b)
        {
            switch (part)
            {
                case "year": return b.Year - a.Year;
                case "quarter": return (b.Year * 4 + (b.Month - 1) / 3) - (a.Year * 4 + (a.Month - 1) / 3);
                case "month": return (b.Year * 12 + b.Month) - (a.Year * 12 + a.Month);
                case "week":
                    var sunday = new DateTime(1900, 1, 7);
                    return (long)Math.Floor((b.Date - sunday).Days / 7.0) - (long)Math.Floor((a.Date - sunday).Days / 7.0);
                case "hour": return (long)(Trunc(b, TimeSpan.TicksPerHour) - Trunc(a, TimeSpan.TicksPerHour)) / TimeSpan.TicksPerHour;
                case "minute": return (long)(Trunc(b, TimeSpan.TicksPerMinute) - Trunc(a, TimeSpan.TicksPerMinute)) / TimeSpan.TicksPerMinute;
                case "second": return (long)(Trunc(b, TimeSpan.TicksPerSecond) - Trunc(a, TimeSpan.TicksPerSecond)) / TimeSpan.TicksPerSecond;
                case "millisecond": return (long)(b - a).TotalMilliseconds;
                default: return (b.Date - a.Date).Days;
            }
        }
        static long Trunc(DateTime d, long unit) => d.Ticks - d.Ticks % unit;

        public static DateTime DateAdd(string part, double n, DateTime d)
        {
            int i = (int)Math.Truncate(n);
            switch (part)
            {
                case "year": return d.AddYears(i);
                case "quarter": return d.AddMonths(3 * i);
                case "month": return d.AddMonths(i);
                case "week": return d.AddDays(7 * i);
                case "hour": return d.AddHours(i);
                case "minute": return d.AddMinutes(i);
                case "second": return d.AddSeconds(i);
                case "millisecond": return d.AddMilliseconds(i);
                default: return d.AddDays(i);
            }
        }

        public static long DatePart(string part, DateTime d)
        {
            switch (part)
            {
                case "year": return d.Year;
                case "quarter": return (d.Month - 1) / 3 + 1;
                case "month": return d.Month;
                case "dayofyear": return d.DayOfYear;
                // Week and weekday always count Sunday as the first day, as SQL Server does under
                // its default DATEFIRST of 7, but here the result never changes with SET DATEFIRST
                // as SQL Server's does.
                case "week": return (d.DayOfYear + (int)new DateTime(d.Year, 1, 1).DayOfWeek - 1) / 7 + 1;
                case "weekday": return (int)d.DayOfWeek + 1;
                case "hour": return d.Hour;
                case "minute": return d.Minute;
                case "second": return d.Second;
                case "millisecond": return d.Millisecond;
                default: return d.Day;
            }
        }

        /// <summary>CONVERT(varchar, datetime, style) for the common styles.</summary>
        public static string DtStr(DateTime d, long style)
        {
            // Only the styles listed get their own format. Any other style, such as 103
            // (dd/mm/yyyy in SQL Server), falls to the default text here, whereas SQL Server
            // formats it or rejects an unknown style.
            switch (style % 100)
            {
                case 1: return d.ToString(style >= 100 ? "MM/dd/yyyy" : "MM/dd/yy", Inv);
                case 2: return d.ToString(style >= 100 ? "yyyy.MM.dd" : "yy.MM.dd", Inv);
                case 8: return d.ToString("HH:mm:ss", Inv);
                case 11: return d.ToString(style >= 100 ? "yyyy/MM/dd" : "yy/MM/dd", Inv);
                case 12: return d.ToString(style >= 100 ? "yyyyMMdd" : "yyMMdd", Inv);
                case 20: return d.ToString("yyyy-MM-dd HH:mm:ss", Inv);
                case 21: return d.ToString(DtFmt, Inv);
                case 23: return d.ToString("yyyy-MM-dd", Inv);
                default: return d.ToString("MMM dd yyyy h:mmtt", Inv);
            }
        }
    }

    /// <summary>The SQLite file: opening connections, the catalog, and the cache of declared table types.</summary>
    static class Store
    {
        public static string FilePath;
        static Dictionary<string, TableMeta> cache;
        static readonly object Lock = new object();
        static readonly Dictionary<string, TableMeta> Catalog = new Dictionary<string, TableMeta>(StringComparer.OrdinalIgnoreCase);

        static readonly string[] CatalogCols = {
            "sysobjects: name nvarchar(128), id int, xtype char(2), uid smallint, type char(2), parent_obj int, crdate datetime, refdate datetime, status int",
            "sysusers: uid smallint, name nvarchar(128)",
            "systypes: name nvarchar(128), xtype tinyint, xusertype smallint, length smallint",
            "syscolumns: name nvarchar(128), id int, colid smallint, colorder smallint, xtype tinyint, xusertype smallint, length smallint, prec smallint, scale int, isnullable int, cdefault int, isidentity int",
            "syscomments: id int, colid smallint, text ntext",
            "sysproperties: id int, smallid smallint, type tinyint, name nvarchar(128), value nvarchar(4000)",
            "sysindexes: id int, indid smallint, name nvarchar(128)",
            "sysindexkeys: id int, indid smallint, colid smallint, keyno smallint",
            "sysfiles: fileid smallint, name nvarchar(128), size int, filename nvarchar(260)" };

        /// <summary>
        /// sysfiles is one fixed row with size 0 and an empty filename, and sysusers is three fixed
        /// rows, where SQL Server reports the real data and log files and all users and roles.
        /// </summary>
        static readonly string[] CatalogSql = {
            "CREATE TABLE __objects(id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT COLLATE NOCASE NOT NULL, xtype TEXT NOT NULL, parent INTEGER NOT NULL DEFAULT 0, crdate TEXT NOT NULL, def TEXT)",
            "INSERT INTO sqlite_sequence(name, seq) VALUES ('__objects', 1000)",
            "CREATE TABLE __columns(objid INTEGER NOT NULL, colid INTEGER NOT NULL, name TEXT COLLATE NOCASE NOT NULL, type TEXT NOT NULL, tlen INTEGER, tprec INTEGER, tscale INTEGER, length INTEGER, prec INTEGER, scale INTEGER, isnullable INTEGER, isidentity INTEGER, cdefault INTEGER NOT NULL DEFAULT 0, deftext TEXT, descr TEXT, PRIMARY KEY(objid, colid))",
            "CREATE TABLE __indexkeys(id INTEGER, indid INTEGER, colid INTEGER, keyno INTEGER)",
            "CREATE VIEW sysobjects AS SELECT name, id, xtype, 1 AS uid, xtype AS type, parent AS parent_obj, crdate, crdate AS refdate, 0 AS status FROM __objects",
            "CREATE VIEW sysusers AS SELECT 0 AS uid, 'public' AS name UNION ALL SELECT 1, 'dbo' UNION ALL SELECT 2, 'guest'",
            "CREATE VIEW systypes AS SELECT column1 AS name, column2 AS xtype, column3 AS xusertype, column4 AS length FROM (VALUES ('bit',104,104,1),('tinyint',48,48,1),('smallint',52,52,2),('int',56,56,4),('bigint',127,127,8),('datetime',61,61,8),('smalldatetime',58,58,4),('decimal',106,106,17),('numeric',108,108,17),('money',60,60,8),('smallmoney',122,122,4),('float',62,62,8),('real',59,59,4),('char',175,175,8000),('varchar',167,167,8000),('text',35,35,16),('nchar',239,239,8000),('nvarchar',231,231,8000),('ntext',99,99,16),('binary',173,173,8000),('varbinary',165,165,8000),('image',34,34,16),('uniqueidentifier',36,36,16),('sysname',231,256,256))",
            "CREATE VIEW syscolumns AS SELECT c.name, c.objid AS id, c.colid, c.colid AS colorder, t.xtype, t.xusertype, c.length, c.prec, c.scale, c.isnullable, c.cdefault, c.isidentity FROM __columns c LEFT JOIN systypes t ON t.name = c.type",
            "CREATE VIEW syscomments AS SELECT id, 1 AS colid, def AS text FROM __objects WHERE def IS NOT NULL",
            "CREATE VIEW sysproperties AS SELECT objid AS id, colid AS smallid, 4 AS type, 'MS_Description' AS name, descr AS value FROM __columns WHERE descr IS NOT NULL",
            "CREATE VIEW sysindexes AS SELECT parent AS id, 1 AS indid, name FROM __objects WHERE xtype = 'PK'",
            "CREATE VIEW sysindexkeys AS SELECT id, indid, colid, keyno FROM __indexkeys",
            "CREATE VIEW sysfiles AS SELECT 1 AS fileid, 'BraleBex' AS name, 0 AS size, '' AS filename" };

        static Store()
        {
            foreach (var def in CatalogCols)
            {
                var m = new TableMeta { Name = def.Substring(0, def.IndexOf(':')), XType = "S" };
                foreach (var c in def.Substring(def.IndexOf(':') + 1).Split(','))
                {
                    var parts = c.Trim().Split(new[] { ' ' }, 2);
                    m.Cols.Add(new ColMeta { Name = parts[0], T = new Parser(parts[1]).ParseType() });
                }
                Catalog[m.Name] = m;
            }
        }

        public static SqliteConnection Open()
        {
            var c = new SqliteConnection("Data Source=" + FilePath + ";Pooling=False;Default Timeout=30");
            c.Open();
            c.CreateFunction("tsql_now", () => Val.Fmt(DateTime.Now));
            c.CreateFunction("tsql_utcnow", () => Val.Fmt(DateTime.UtcNow));
            c.CreateFunction<object, object>("tsql_dt", x => Val.IsNull(x) ? null : Val.Fmt(Val.ParseDt(x)));
            c.CreateFunction<object, object>("tsql_bit", x => Val.IsNull(x) ? null : (object)(Val.ToLong(x) != 0 ? 1L : 0L));
            c.CreateFunction<string, object, object, object>("tsql_datediff", (p, a, b) => Val.IsNull(a) || Val.IsNull(b) ? null : (object)Val.DateDiff(p, Val.ParseDt(a), Val.ParseDt(b)));
            c.CreateFunction<string, object, object, object>("tsql_dateadd", (p, n, d) => Val.IsNull(n) || Val.IsNull(d) ? null : Val.Fmt(Val.DateAdd(p, Val.ToDouble(n), Val.ParseDt(d))));
            c.CreateFunction<string, object, object>("tsql_datepart", (p, d) => Val.IsNull(d) ? null : (object)Val.DatePart(p, Val.ParseDt(d)));
            c.CreateFunction<object, object, object>("tsql_dtstr", (d, s) => Val.IsNull(d) ? null : Val.DtStr(Val.ParseDt(d), Val.IsNull(s) ? 0 : Val.ToLong(s)));
            c.CreateFunction<object, object>("tsql_objname", x => Val.IsNull(x) ? null : Regex.Replace(x.ToString().Split('.').Last(), "[\\[\\]\"]", ""));
            Exec(c, "PRAGMA busy_timeout=30000");
            return c;
        }

        public static long Exec(SqliteConnection c, string sql, params object[] args)
        {
            using (var cmd = c.CreateCommand())
            {
                cmd.CommandText = sql;
                for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
                return cmd.ExecuteNonQuery();
            }
        }

        public static object Scalar(SqliteConnection c, string sql, params object[] args)
        {
            using (var cmd = c.CreateCommand())
            {
                cmd.CommandText = sql;
                for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>Builds a new database file: the catalog, then the schema script's batches (split by GO lines).</summary>
        public static void Create(string path, string schema)
        {
            string tmp = path + ".new";
            foreach (var f in new[] { tmp, tmp + "-wal", tmp + "-shm", tmp + "-journal" }) File.Delete(f);
            FilePath = tmp;
            using (var c = Open())
            {
                foreach (var s in CatalogSql) Exec(c, s);
                if (schema != null)
                {
                    var session = new Session { Db = c };
                    int n = 0;
                    foreach (var batch in Regex.Split(File.ReadAllText(schema), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                    {
                        n++;
                        try { new Engine(session, new NullOut()).RunBatch(batch); }
                        catch (Exception e) { Console.Error.WriteLine("schema batch " + n + ": " + Engine.Map(e).Message); }
                    }
                }
            }
            Invalidate();
            File.Move(tmp, path, true);
            FilePath = path;
            using (var c = Open()) Exec(c, "PRAGMA journal_mode=WAL");
        }

        public static void Invalidate() { lock (Lock) cache = null; }

        public static TableMeta Find(SqliteConnection db, string name)
        {
            Dictionary<string, TableMeta> d;
            lock (Lock) d = cache ?? (cache = Load(db));
            return d.TryGetValue(name, out var m) ? m : Catalog.TryGetValue(name, out m) ? m : null;
        }

        static Dictionary<string, TableMeta> Load(SqliteConnection db)
        {
            var d = new Dictionary<string, TableMeta>(StringComparer.OrdinalIgnoreCase);
            var byId = new Dictionary<long, TableMeta>();
            using (var cmd = db.CreateCommand())
            {
                cmd.CommandText = "SELECT id, name, xtype FROM __objects WHERE xtype IN ('U','V')";
                using (var r = cmd.ExecuteReader())
                    while (r.Read()) { var m = new TableMeta { Id = r.GetInt64(0), Name = r.GetString(1), XType = r.GetString(2) }; d[m.Name] = m; byId[m.Id] = m; }
                cmd.CommandText = "SELECT objid, name, type, tlen, tprec, tscale, isnullable, isidentity, deftext FROM __columns ORDER BY objid, colid";
                using (var r = cmd.ExecuteReader())
                    while (r.Read())
                        if (byId.TryGetValue(r.GetInt64(0), out var m))
                            m.Cols.Add(new ColMeta
                            {
                                Name = r.GetString(1), T = new TType(r.GetString(2), r.GetInt32(3), r.GetInt32(4), r.GetInt32(5)),
                                Nullable = r.GetInt64(6) != 0, Ident = r.GetInt64(7) != 0, Default = r.IsDBNull(8) ? null : r.GetString(8)
                            });
            }
            return d;
        }

        /// <summary>syscolumns.length (bytes) and COLUMNPROPERTY's PRECISION and Scale for a type.</summary>
        public static (int, int, int?) Sizes(TType t)
        {
            switch (t.N)
            {
                case "int": return (4, 10, 0);
                case "tinyint": return (1, 3, 0);
                case "smallint": return (2, 5, 0);
                case "bigint": return (8, 19, 0);
                case "bit": return (1, 1, 0);
                case "datetime": return (8, 23, 3);
                case "smalldatetime": return (4, 16, 0);
                case "decimal": case "numeric": return (t.P <= 9 ? 5 : t.P <= 19 ? 9 : t.P <= 28 ? 13 : 17, t.P, t.S);
                case "money": return (8, 19, 4);
                case "smallmoney": return (4, 10, 4);
                case "float": return (8, 53, null);
                case "real": return (4, 24, null);
                case "varchar": case "char": case "varbinary": case "binary": return (t.L, t.L, null);
                case "nvarchar": case "nchar": return (t.L * 2, t.L, null);
                case "ntext": return (16, 1073741823, null);
                default: return (16, 2147483647, null);
            }
        }

        /// <summary>
        /// Decimal and money become SQLite REAL (double) and lose the exactness SQL Server keeps.
        /// NOCASE folds only ASCII letters, so 'é' and 'É' differ here, while SQL Server's
        /// case-insensitive collations treat them as equal.
        /// </summary>
        public static string Affinity(TType t) =>
            t.IsInt || t.IsBit ? "INTEGER" : t.IsDec || t.IsFlt ? "REAL" : t.IsStr ? "TEXT COLLATE NOCASE" : t.IsDt ? "TEXT" : "BLOB";
    }

    /// <summary>Runs the statements of one batch (or procedure call) for a session, writing results to an IOut.</summary>
    class Engine
    {
        readonly Session S; readonly IOut O; readonly Dictionary<string, Var> Vars;
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        const ushort SELECT = 0xC1, INSERT = 0xC3, DELETE = 0xC4, UPDATE = 0xC5;

        public Engine(Session s, IOut o, Dictionary<string, Var> vars = null)
        {
            S = s; O = o; Vars = vars ?? new Dictionary<string, Var>();
        }

        public static SqlError Map(Exception e)
        {
            if (e is SqlError se) return se;
            if (e is SqliteException x)
            {
                var m = Regex.Match(x.Message, @"UNIQUE constraint failed: (\w+)\.(\w+)");
                // Every SQLite UNIQUE failure is reported as a violation of PK_<table>, even for a
                // key created under another name. SQL Server names the actual constraint and tells
                // UNIQUE apart from PRIMARY KEY.
                if (m.Success) return new SqlError(2627, "Violation of PRIMARY KEY constraint 'PK_" + m.Groups[1].Value + "'. Cannot insert duplicate key in object 'dbo." + m.Groups[1].Value + "'.");
                m = Regex.Match(x.Message, @"NOT NULL constraint failed: (\w+)\.(\w+)");
                if (m.Success) return new SqlError(515, "Cannot insert the value NULL into column '" + m.Groups[2].Value + "', table 'BraleBex.dbo." + m.Groups[1].Value + "'; column does not allow nulls. INSERT fails.");
                if (x.SqliteErrorCode == 5 || x.SqliteErrorCode == 6) return new SqlError(1222, "Lock request time out period exceeded.");
                return new SqlError(50000, x.Message);
            }
            if (e is FormatException || e is OverflowException || e is InvalidCastException) return new SqlError(8114, "Error converting data type: " + e.Message);
            return new SqlError(50000, e.Message);
        }

        Emitter Em() => new Emitter { Meta = n => Store.Find(S.Db, n), VarType = VarType, DbName = S.Database };

        TType VarType(string n)
        {
            switch (n)
            {
                case "@@identity": return TType.Identity;
                case "@@rowcount": case "@@error": case "@@trancount": case "@@spid": return TType.Int;
                case "@@version": case "@@servername": return new TType("nvarchar", 128);
            }
            return Vars.TryGetValue(n, out var v) ? v.T : null;
        }

        object VarValue(string n)
        {
            switch (n)
            {
                case "@@identity": return S.Identity;
                case "@@rowcount": return S.RowCount;
                // @@ERROR is always 0 here, whereas SQL Server gives the number of the last
                // statement's error.
                case "@@error": return 0L;
                case "@@trancount": return (long)S.TranCount;
                case "@@spid": return (long)S.Spid;
                case "@@version": return "Microsoft SQL Server stand-in for BraleBex (SQLite)";
                case "@@servername": return "127.0.0.1";
            }
            return Vars[n].V;
        }

        SqliteCommand Cmd(string sql, Emitter em)
        {
            var c = S.Db.CreateCommand();
            c.CommandText = sql;
            foreach (var v in em.Used) c.Parameters.AddWithValue(Emitter.PName(v), VarValue(v) ?? DBNull.Value);
            return c;
        }

        object Eval(Expr e, TType t)
        {
            var em = Em(); var x = em.Expr(e);
            using (var c = Cmd("SELECT " + x.Item1, em)) return Val.Coerce(c.ExecuteScalar(), t ?? x.Item2);
        }

        bool Truth(Expr e)
        {
            var em = Em(); var x = em.Expr(e);
            using (var c = Cmd("SELECT CASE WHEN " + x.Item1 + " THEN 1 ELSE 0 END", em)) return Convert.ToInt64(c.ExecuteScalar()) == 1;
        }

        void SetVar(string name, object v)
        {
            if (!Vars.TryGetValue(name, out var var)) throw new SqlError(137, "Must declare the scalar variable \"" + name + "\".");
            var.V = Val.Coerce(v, var.T);
        }

        public void RunBatch(string sql)
        {
            // An error in any statement throws out of the batch and skips the statements after it.
            // For many errors, such as a key violation, SQL Server ends only the failing statement
            // and goes on with the batch.
            foreach (var st in new Parser(sql).ParseBatch())
                if (Exec(st)) break;
        }

        /// <summary>Runs one statement; true when it was RETURN.</summary>
        bool Exec(Stmt st)
        {
            switch (st)
            {
                case SelectSt s: RunSelect(s.S); break;
                case InsertSt i:
                    {
                        var em = Em(); string sql = em.Insert(i, out var m);
                        NonQuery(sql, em, INSERT);
                        if (m.IdentCol != null && S.RowCount > 0) S.Identity = Store.Scalar(S.Db, "SELECT last_insert_rowid()");
                        break;
                    }
                case UpdateSt u: { var em = Em(); NonQuery(em.Update(u, out _), em, UPDATE); break; }
                case DeleteSt d: { var em = Em(); NonQuery(em.Delete(d, out _), em, DELETE); break; }
                case TruncateSt t:
                    {
                        var m = Store.Find(S.Db, t.Table);
                        if (m == null || m.XType != "U") throw new SqlError(4701, "Cannot find the object \"" + t.Table + "\".");
                        Store.Exec(S.Db, "DELETE FROM " + Emitter.QI(m.Name));
                        Store.Exec(S.Db, "DELETE FROM sqlite_sequence WHERE name = @p0", m.Name);
                        break;
                    }
                case DeclareSt d:
                    foreach (var v in d.Vars)
                    {
                        Vars[v.Item1] = new Var { Name = v.Item1, T = v.Item2 };
                        if (v.Item3 != null) Vars[v.Item1].V = Eval(v.Item3, v.Item2);
                    }
                    break;
                case SetVarSt sv:
                    if (!Vars.TryGetValue(sv.Var, out var sVar)) throw new SqlError(137, "Must declare the scalar variable \"" + sv.Var + "\".");
                    sVar.V = Eval(sv.E, sVar.T);
                    break;
                case SetOptSt o:
                    // Only NOCOUNT changes state. IDENTITY_INSERT is checked against the table,
                    // but its ON or OFF is not stored, and other options are ignored. SQL Server
                    // records IDENTITY_INSERT per session and allows it on one table at a time.
                    if (o.Opt == "NOCOUNT") S.NoCount = o.Val == "ON";
                    else if (o.Opt == "IDENTITY_INSERT")
                    {
                        var m = Store.Find(S.Db, o.Table) ?? throw new SqlError(208, "Invalid object name '" + o.Table + "'.");
                        if (m.IdentCol == null) throw new SqlError(8106, "Table '" + m.Name + "' does not have the identity property. Cannot perform SET operation.");
                    }
                    break;
                case UseSt u:
                    {
                        string db = u.Db.Equals("master", StringComparison.OrdinalIgnoreCase) ? "master" : u.Db.Equals("BraleBex", StringComparison.OrdinalIgnoreCase) ? "BraleBex"
                            : throw new SqlError(911, "Database '" + u.Db + "' does not exist. Make sure that the name is entered correctly.");
                        // Switching to master only changes the name reported to the client, and
                        // statements keep running on the same SQLite file. In SQL Server, master
                        // is a separate database.
                        if (db != S.Database) { O.Env(1, db, S.Database); S.Database = db; }
                        break;
                    }
                case IfSt f:
                    if (Truth(f.C)) return Exec(f.Then);
                    if (f.Else != null) return Exec(f.Else);
                    break;
                case WhileSt w:
                    while (Truth(w.C)) if (Exec(w.Body)) return true;
                    break;
                case BlockSt b:
                    foreach (var x in b.Body) if (Exec(x)) return true;
                    break;
                case TranSt t:
                    if (t.Kind == "begin") Begin(); else if (t.Kind == "commit") Commit(); else Rollback();
                    break;
                case CreateTableSt c: CreateTable(c); break;
                case CreateObjSt c: CreateObject(c); break;
                case DropSt d: Drop(d); break;
                case ExecSt e:
                    // In this method an EXEC of a named procedure raises 2812 even when the
                    // procedure was made with CREATE PROCEDURE, which SQL Server would run. Only
                    // EXEC of a string expression runs a batch.
                    if (e.Dyn == null) throw new SqlError(2812, "Could not find stored procedure '" + e.Proc + "'.");
                    new Engine(S, O).RunBatch(Convert.ToString(Eval(e.Dyn, TType.NVarMax), Inv) ?? "");
                    break;
                case BackupSt b: Backup(b); break;
                case ReturnSt _: return true;
            }
            return false;
        }

        void NonQuery(string sql, Emitter em, ushort cmd)
        {
            using (var c = Cmd(sql, em)) S.RowCount = c.ExecuteNonQuery();
            O.Done(!S.NoCount, cmd, S.RowCount);
        }

        void RunSelect(Select s)
        {
            var em = Em(); string sql = em.Select(s, out var cols);
            int assigns = s.Items.Count(i => i.Var != null);
            if (assigns > 0 && assigns < s.Items.Count)
                throw new SqlError(141, "A SELECT statement that assigns a value to a variable must not be combined with data-retrieval operations.");
            using (var c = Cmd(sql, em))
            using (var r = c.ExecuteReader())
            {
                long n = 0;
                if (assigns > 0)
                {
                    while (r.Read()) { n++; for (int i = 0; i < cols.Count; i++) SetVar(s.Items[i].Var, r.GetValue(i)); }
                    S.RowCount = n;
                    return;
                }
                O.Columns(cols);
                var vals = new object[cols.Count];
                while (r.Read()) { n++; for (int i = 0; i < vals.Length; i++) vals[i] = r.GetValue(i); O.Row(vals); }
                S.RowCount = n;
                O.Done(!S.NoCount, SELECT, n);
            }
        }

        // ---- transactions ----
        public void Begin()
        {
            if (S.TranCount++ > 0) return;
            Store.Exec(S.Db, "BEGIN");
            S.TranId++;
            O.Env(8, BitConverter.GetBytes(S.TranId), new byte[0]);
        }

        public void Commit()
        {
            if (S.TranCount == 0) throw new SqlError(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            if (--S.TranCount > 0) return;
            Store.Exec(S.Db, "COMMIT");
            O.Env(9, new byte[0], BitConverter.GetBytes(S.TranId));
        }

        public void Rollback()
        {
            if (S.TranCount == 0) throw new SqlError(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            S.TranCount = 0;
            try { Store.Exec(S.Db, "ROLLBACK"); } catch (SqliteException) { }
            Store.Invalidate();
            O.Env(10, new byte[0], BitConverter.GetBytes(S.TranId));
        }

        // ---- DDL ----
        long AddObject(string name, string xtype, long parent, string def)
        {
            Store.Exec(S.Db, "INSERT INTO __objects(name, xtype, parent, crdate, def) VALUES (@p0, @p1, @p2, @p3, @p4)", name, xtype, parent, Val.Fmt(DateTime.Now), def);
            return (long)Store.Scalar(S.Db, "SELECT last_insert_rowid()");
        }

        void AddColumn(long objid, int colid, string name, TType t, bool nullable, bool ident, long defId, string defText)
        {
            var (len, prec, scale) = Store.Sizes(t);
            Store.Exec(S.Db, "INSERT INTO __columns(objid, colid, name, type, tlen, tprec, tscale, length, prec, scale, isnullable, isidentity, cdefault, deftext) VALUES (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13)",
                objid, colid, name, t.N, t.L, t.P, t.S, len, prec, scale, nullable ? 1 : 0, ident ? 1 : 0, defId, defText);
        }

        void CheckNew(string name)
        {
            if (Store.Scalar(S.Db, "SELECT count(*) FROM __objects WHERE name = @p0", name) is long n && n > 0)
                throw new SqlError(2714, "There is already an object named '" + name + "' in the database.");
        }

        void CreateTable(CreateTableSt c)
        {
            CheckNew(c.Name);
            var ident = c.Cols.FirstOrDefault(x => x.Ident);
            var defs = c.Cols.Select(x => Emitter.QI(x.Name) + " " + Store.Affinity(x.T) + (x == ident ? " PRIMARY KEY AUTOINCREMENT" : "") + (x.Null ? "" : " NOT NULL")).ToList();
            if (c.Pk != null && !(ident != null && c.Pk.Count == 1 && c.Pk[0].Equals(ident.Name, StringComparison.OrdinalIgnoreCase)))
                defs.Add((ident == null ? "PRIMARY KEY (" : "UNIQUE (") + string.Join(", ", c.Pk.Select(Emitter.QI)) + ")");
            Store.Exec(S.Db, "CREATE TABLE " + Emitter.QI(c.Name) + " (" + string.Join(", ", defs) + ")");
            // The seed is written to sqlite_sequence as seed minus one, so the first row gets the
            // seed. New values then rise by one each, whereas SQL Server's IDENTITY can use
            // another increment.
            if (ident != null && ident.Seed != 1) Store.Exec(S.Db, "INSERT INTO sqlite_sequence(name, seq) VALUES (@p0, @p1)", c.Name, ident.Seed - 1);
            long id = AddObject(c.Name, "U", 0, null);
            for (int i = 0; i < c.Cols.Count; i++)
            {
                var col = c.Cols[i]; long defId = 0;
                if (col.Default != null) defId = AddObject(col.DefName ?? "DF_" + c.Name + "_" + col.Name, "D", id, col.Default);
                AddColumn(id, i + 1, col.Name, col.T, col.Null, col.Ident, defId, col.Default);
            }
            if (c.Pk != null)
            {
                AddObject(c.PkName ?? "PK_" + c.Name, "PK", id, null);
                for (int k = 0; k < c.Pk.Count; k++)
                {
                    int colid = c.Cols.FindIndex(x => x.Name.Equals(c.Pk[k], StringComparison.OrdinalIgnoreCase)) + 1;
                    if (colid == 0) throw new SqlError(1911, "Column name '" + c.Pk[k] + "' does not exist in the target table or view.");
                    Store.Exec(S.Db, "INSERT INTO __indexkeys(id, indid, colid, keyno) VALUES (@p0, 1, @p1, @p2)", id, colid, k + 1);
                }
            }
            Store.Invalidate();
            O.Done(false, 0, 0);
        }

        void CreateObject(CreateObjSt c)
        {
            CheckNew(c.Name);
            if (c.Kind == "V")
            {
                var em = Em(); string q = em.Select(c.View, out var cols);
                Store.Exec(S.Db, "CREATE VIEW " + Emitter.QI(c.Name) + " AS " + q);
                long id = AddObject(c.Name, "V", 0, c.Text);
                for (int i = 0; i < cols.Count; i++) AddColumn(id, i + 1, cols[i].Name, cols[i].T, cols[i].Nullable, false, 0, null);
            }
            else AddObject(c.Name, "P", 0, c.Text);
            Store.Invalidate();
            O.Done(false, 0, 0);
        }

        void Drop(DropSt d)
        {
            string xt = d.Kind == "TABLE" ? "U" : d.Kind == "VIEW" ? "V" : d.Kind == "PROCEDURE" ? "P" : throw new SqlError(102, "Incorrect syntax near '" + d.Kind + "'.");
            foreach (var name in d.Names)
            {
                var id = Store.Scalar(S.Db, "SELECT id FROM __objects WHERE name = @p0 AND xtype = @p1", name, xt);
                if (id == null) throw new SqlError(3701, "Cannot drop the " + d.Kind.ToLowerInvariant() + " '" + name + "', because it does not exist or you do not have permission.");
                if (xt == "U") { Store.Exec(S.Db, "DROP TABLE " + Emitter.QI(name)); Store.Exec(S.Db, "DELETE FROM sqlite_sequence WHERE name = @p0", name); }
                if (xt == "V") Store.Exec(S.Db, "DROP VIEW " + Emitter.QI(name));
                Store.Exec(S.Db, "DELETE FROM __columns WHERE objid = @p0", id);
                Store.Exec(S.Db, "DELETE FROM __indexkeys WHERE id = @p0", id);
                Store.Exec(S.Db, "DELETE FROM __objects WHERE id = @p0 OR parent = @p0", id);
            }
            Store.Invalidate();
            O.Done(false, 0, 0);
        }

        // ---- BACKUP / RESTORE ----
        void Backup(BackupSt b)
        {
            // BACKUP LOG does nothing and sends no DONE, where SQL Server writes a log backup or
            // raises an error.
            if (b.Log) return;
            if (!b.Db.Equals("BraleBex", StringComparison.OrdinalIgnoreCase))
                throw new SqlError(911, "Database '" + b.Db + "' does not exist. Make sure that the name is entered correctly.");
            if (S.TranCount > 0) throw new SqlError(3021, "Cannot perform a backup or restore operation within a transaction.");
            string file = Convert.ToString(Eval(b.File, TType.NVarMax), Inv) ?? "";
            if (!b.Restore)
            {
                string dir = Path.GetDirectoryName(Path.GetFullPath(file));
                if (!Directory.Exists(dir))
                    throw new SqlError(3201, "Cannot open backup device '" + file + "'. Operating system error 3(The system cannot find the path specified.).");
                // An existing backup file is deleted and replaced by a SQLite copy, whereas SQL
                // Server by default appends a new backup set to the file.
                if (File.Exists(file)) File.Delete(file);
                Store.Exec(S.Db, "VACUUM INTO @p0", Path.GetFullPath(file));
            }
            else
            {
                if (!File.Exists(file))
                    throw new SqlError(3201, "Cannot open backup device '" + file + "'. Operating system error 2(The system cannot find the file specified.).");
                var head = new byte[16];
                using (var f = File.OpenRead(file)) f.ReadAtLeast(head, 16, false);
                // Only SQLite files are accepted as backups, so a real SQL Server backup file is
                // rejected here with 3241.
                if (System.Text.Encoding.ASCII.GetString(head) != "SQLite format 3\0")
                    throw new SqlError(3241, "The media family on device '" + file + "' is incorrectly formed. SQL Server cannot process this media family.");
                using (var src = new SqliteConnection("Data Source=" + Path.GetFullPath(file) + ";Mode=ReadOnly;Pooling=False"))
                {
                    src.Open();
                    // The backup is copied over the live database while other sessions stay
                    // connected. SQL Server refuses RESTORE unless it gets exclusive access to the
                    // database.
                    src.BackupDatabase(S.Db);
                }
                Store.Invalidate();
            }
            O.Done(false, 0, 0);
        }

        // ---- proc_listPage ----
        /// <summary>proc_listPage: one page of @tblName's rows where 1=1 + @strCondition, sorted by @fldSort (@Sort 1 =
        /// descending, then @ID), with @Counts = all matching rows and @pageCount = pages of @pageSize.</summary>
        public void ListPage(Dictionary<string, Var> p)
        {
            string Str(string k) => p.TryGetValue(k, out var v) && v.V != null ? Convert.ToString(v.V, Inv) : null;
            long Num(string k, long def) => p.TryGetValue(k, out var v) && v.V != null ? Val.ToLong(v.V) : def;
            string tbl = Str("@tblname") ?? throw new SqlError(201, "Procedure 'proc_listPage' expects parameter '@tblName', which was not supplied.");
            string id = Str("@id") ?? throw new SqlError(201, "Procedure 'proc_listPage' expects parameter '@ID', which was not supplied.");
            string fld = Str("@fldname") ?? "*", sort = Str("@fldsort"), cond = Str("@strcondition") ?? "";
            long size = Num("@pagesize", 10), page = Num("@page", 1);
            if (size < 1) size = 10;
            if (page < 1) page = 1;
            bool desc = Num("@sort", 0) != 0, dist = Num("@dist", 0) != 0;
            if (string.IsNullOrWhiteSpace(sort)) sort = id;
            string where = " where 1=1" + cond, dir = desc ? " desc" : " asc";
            string order = " order by " + sort + dir + (sort.Trim().Equals(id.Trim(), StringComparison.OrdinalIgnoreCase) ? "" : ", " + id + dir);

            var em = Em();
            string cq = em.Select(new Parser("select count(" + (dist ? "distinct " + id : "*") + ") from [" + tbl + "]" + where).ParseSelect(), out _);
            long counts = Convert.ToInt64(Store.Scalar(S.Db, cq));
            string q = em.Select(new Parser("select " + (dist ? "distinct " : "") + fld + " from [" + tbl + "]" + where + order).ParseSelect(), out var cols);
            using (var c = S.Db.CreateCommand())
            {
                c.CommandText = q + " LIMIT " + size + " OFFSET " + (page - 1) * size;
                using (var r = c.ExecuteReader())
                {
                    O.Columns(cols);
                    var vals = new object[cols.Count]; long n = 0;
                    while (r.Read()) { n++; for (int i = 0; i < vals.Length; i++) vals[i] = r.GetValue(i); O.Row(vals); }
                    O.Done(true, SELECT, n);
                }
            }
            if (p.TryGetValue("@pagecount", out var pc)) pc.V = (counts + size - 1) / size;
            if (p.TryGetValue("@counts", out var cn)) cn.V = counts;
        }
    }
}
