// SQL Server stand-in for BraleBex: the T-SQL side of Microsoft SQL Server. Lexes and parses the T-SQL the site
// sends (SQL Server 2000 dialect) and translates each statement into SQLite SQL, typing every expression the way
// SQL Server would (int, bit, datetime, decimal(p,s), varchar(n), ...), so result columns keep their declared types.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    class SqlError : Exception
    {
        public int Number;
        public SqlError(int number, string message) : base(message) { Number = number; }
    }

    /// <summary>A T-SQL data type: name, length in characters (-1 = max / text), precision and scale.</summary>
    class TType
    {
        public string N; public int L, P, S; public bool Nul;
        public TType(string n, int l = 0, int p = 0, int s = 0) { N = n; L = l; P = p; S = s; }
        public bool IsUni => N == "nvarchar" || N == "nchar" || N == "ntext";
        public bool IsStr => IsUni || N == "varchar" || N == "char" || N == "text";
        public bool IsInt => N == "int" || N == "tinyint" || N == "smallint" || N == "bigint";
        public bool IsDec => N == "decimal" || N == "numeric" || N == "money" || N == "smallmoney";
        public bool IsFlt => N == "float" || N == "real";
        public bool IsBit => N == "bit";
        public bool IsDt => N == "datetime" || N == "smalldatetime";
        public bool IsNum => IsInt || IsDec || IsFlt || IsBit;
        public static readonly TType Int = new TType("int"), BigInt = new TType("bigint"), Bit = new TType("bit"),
            DateTime = new TType("datetime"), Float = new TType("float"), NVarMax = new TType("nvarchar", -1),
            Identity = new TType("numeric", 0, 38, 0), NullLit = new TType("int") { Nul = true };

        /// <summary>a and b are the (n) or (p,s) arguments, -2 when absent, -1 for max.</summary>
        public static TType Make(string name, int a, int b)
        {
            switch (name)
            {
                case "int": case "integer": return new TType("int");
                case "tinyint": case "smallint": case "bigint": case "bit": case "datetime": case "smalldatetime":
                case "float": case "real": return new TType(name);
                case "money": return new TType("money", 0, 19, 4);
                case "smallmoney": return new TType("smallmoney", 0, 10, 4);
                case "decimal": case "numeric": case "dec": return new TType(name == "dec" ? "decimal" : name, 0, a < 0 ? 18 : a, b < 0 ? 0 : b);
                case "varchar": case "char": case "nvarchar": case "nchar": case "varbinary": case "binary":
                    // ParseType also supplies the target type of CAST and CONVERT, so char,
                    // varchar, nchar, nvarchar, binary or varbinary written there without (n) gets
                    // length 1 in this stub. SQL Server uses 30 for CAST and CONVERT and uses 1
                    // only in declarations.
                    return new TType(name, a == -2 ? 1 : a);
                case "text": case "ntext": case "image": return new TType(name, -1);
                case "sysname": return new TType("nvarchar", 128);
                case "uniqueidentifier": case "sql_variant": case "timestamp": return new TType(name);
            }
            throw new SqlError(2715, "Cannot find data type " + name + ".");
        }
        public override string ToString() =>
            IsStr && N != "text" && N != "ntext" ? N + "(" + (L < 0 ? "max" : L.ToString()) + ")" : N == "decimal" || N == "numeric" ? N + "(" + P + "," + S + ")" : N;
    }

    enum TK { Id, QId, Var, Str, Num, Op, End }

    class Tok { public TK K; public string S; public bool N; public int Pos, End; public override string ToString() => S; }

    static class Lexer
    {
        public static List<Tok> Lex(string s)
        {
            var l = new List<Tok>(); int i = 0, n = s.Length;
            while (true)
            {
                while (i < n && char.IsWhiteSpace(s[i])) i++;
                if (i >= n) break;
                char c = s[i]; int st = i;
                if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; continue; }
                if (c == '/' && i + 1 < n && s[i + 1] == '*') { int e = s.IndexOf("*/", i + 2, StringComparison.Ordinal); i = e < 0 ? n : e + 2; continue; }
                var t = new Tok { Pos = st };
                if (c == '[' || c == '"')
                {
                    char close = c == '[' ? ']' : '"'; var sb = new StringBuilder(); i++;
                    while (i < n) { if (s[i] == close) { if (i + 1 < n && s[i + 1] == close) { sb.Append(close); i += 2; continue; } break; } sb.Append(s[i++]); }
                    if (i >= n) throw new SqlError(105, "Unclosed quotation mark after the character string '" + sb + "'.");
                    i++; t.K = TK.QId; t.S = sb.ToString();
                }
                else if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\''))
                {
                    if (c != '\'') { t.N = true; i++; }
                    var sb = new StringBuilder(); i++;
                    while (true)
                    {
                        if (i >= n) throw new SqlError(105, "Unclosed quotation mark after the character string '" + sb + "'.");
                        if (s[i] == '\'') { if (i + 1 < n && s[i + 1] == '\'') { sb.Append('\''); i += 2; continue; } i++; break; }
                        sb.Append(s[i++]);
                    }
                    t.K = TK.Str; t.S = sb.ToString();
                }
                else if (c == '@')
                {
                    i++; if (i < n && s[i] == '@') i++;
                    while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '#' || s[i] == '$' || s[i] == '@')) i++;
                    t.K = TK.Var; t.S = s.Substring(st, i - st).ToLowerInvariant();
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
                {
                    while (i < n && char.IsDigit(s[i])) i++;
                    if (i < n && s[i] == '.') { i++; while (i < n && char.IsDigit(s[i])) i++; }
                    if (i < n && (s[i] == 'e' || s[i] == 'E') && i + 1 < n && (char.IsDigit(s[i + 1]) || s[i + 1] == '-' || s[i + 1] == '+'))
                    { i += 2; while (i < n && char.IsDigit(s[i])) i++; }
                    t.K = TK.Num; t.S = s.Substring(st, i - st);
                }
                else if (char.IsLetter(c) || c == '_' || c == '#')
                {
                    while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '#' || s[i] == '$' || s[i] == '@')) i++;
                    t.K = TK.Id; t.S = s.Substring(st, i - st);
                }
                else
                {
                    string two = i + 1 < n ? s.Substring(i, 2) : "";
                    if (two == "<>" || two == "!=" || two == "<=" || two == ">=" || two == "!<" || two == "!>") { t.S = two; i += 2; }
                    else if ("(),.;=<>+-*/%~&|^".IndexOf(c) >= 0) { t.S = c.ToString(); i++; }
                    else throw new SqlError(102, "Incorrect syntax near '" + c + "'.");
                    t.K = TK.Op;
                }
                t.End = i; l.Add(t);
            }
            l.Add(new Tok { K = TK.End, S = "", Pos = n, End = n });
            return l;
        }
    }

    // ---------------- AST ----------------
    abstract class Expr { }
    class Lit : Expr { public object V; public bool N; }
    class VarRef : Expr { public string Name; }
    class ColRef : Expr { public string Q, Name; }
    class StarRef : Expr { public string Q; }
    class Call : Expr { public string Name; public List<Expr> Args = new List<Expr>(); public bool Distinct; public TType T; }
    class BinE : Expr { public string Op; public Expr L, R; }
    class UnE : Expr { public string Op; public Expr E; }
    class IsNullE : Expr { public Expr E; public bool Not; }
    class InE : Expr { public Expr E; public List<Expr> List; public Select Sub; public bool Not; }
    class BetweenE : Expr { public Expr E, Lo, Hi; public bool Not; }
    class ExistsE : Expr { public Select Sub; }
    class SubE : Expr { public Select Sub; }
    class CaseE : Expr { public Expr Op, Else; public List<Expr[]> W = new List<Expr[]>(); }

    class Select
    {
        public bool Distinct, UnionAll; public Expr Top; public Expr Where, Having; public Select Union;
        public List<SelItem> Items = new List<SelItem>(); public List<Src> From = new List<Src>();
        public List<Expr> Group = new List<Expr>(); public List<KeyValuePair<Expr, bool>> Order = new List<KeyValuePair<Expr, bool>>();
    }
    class SelItem { public Expr E; public string Alias, Var; }
    class Src { public string Table, Alias, Join; public Select Sub; public Expr On; }

    abstract class Stmt { }
    class SelectSt : Stmt { public Select S; }
    class InsertSt : Stmt { public string Table; public List<string> Cols; public List<List<Expr>> Rows; public Select Sel; }
    class UpdateSt : Stmt { public string Table; public List<KeyValuePair<string, Expr>> Sets = new List<KeyValuePair<string, Expr>>(); public Expr Where; }
    class DeleteSt : Stmt { public string Table; public Expr Where; }
    class DeclareSt : Stmt { public List<Tuple<string, TType, Expr>> Vars = new List<Tuple<string, TType, Expr>>(); }
    class SetVarSt : Stmt { public string Var; public Expr E; }
    class SetOptSt : Stmt { public string Opt, Val, Table; }
    class UseSt : Stmt { public string Db; }
    class IfSt : Stmt { public Expr C; public Stmt Then, Else; }
    class WhileSt : Stmt { public Expr C; public Stmt Body; }
    class BlockSt : Stmt { public List<Stmt> Body = new List<Stmt>(); }
    class TranSt : Stmt { public string Kind; }
    class ColDef { public string Name, Default, DefName; public TType T; public bool Null = true, Ident; public long Seed = 1; }
    class CreateTableSt : Stmt { public string Name, PkName; public List<ColDef> Cols = new List<ColDef>(); public List<string> Pk; }
    class CreateObjSt : Stmt { public string Kind, Name, Text; public Select View; }
    class DropSt : Stmt { public string Kind; public List<string> Names = new List<string>(); }
    class ExecSt : Stmt { public string Proc; public Expr Dyn; public List<Tuple<string, Expr, bool>> Args = new List<Tuple<string, Expr, bool>>(); }
    class BackupSt : Stmt { public bool Restore, Log; public string Db; public Expr File; }
    class TruncateSt : Stmt { public string Table; }
    class ReturnSt : Stmt { }
    class NoopSt : Stmt { }

    // ---------------- Parser ----------------
    class Parser
    {
        static readonly HashSet<string> Reserved = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
            "SELECT","FROM","WHERE","GROUP","ORDER","BY","HAVING","UNION","ALL","AND","OR","NOT","IN","IS","NULL","LIKE","BETWEEN",
            "EXISTS","ON","JOIN","INNER","LEFT","RIGHT","FULL","OUTER","CROSS","AS","INTO","VALUES","SET","INSERT","UPDATE","DELETE",
            "DECLARE","IF","ELSE","WHILE","BEGIN","END","EXEC","EXECUTE","CREATE","DROP","ALTER","USE","GO","RETURN","PRINT","WITH",
            "ASC","DESC","CASE","WHEN","THEN","TOP","DISTINCT","COMMIT","ROLLBACK","BACKUP","RESTORE","TRUNCATE","DBCC","SAVE","COLLATE",
            "OUTPUT","OUT","BREAK","CONTINUE" };
        readonly string src; readonly List<Tok> t; int p;
        public Parser(string s) { src = s; t = Lexer.Lex(s); }

        Tok Pk(int o = 0) => t[Math.Min(p + o, t.Count - 1)];
        Tok Nx() { var x = t[p]; if (p < t.Count - 1) p++; return x; }
        bool Kw(string k, int o = 0) { var x = Pk(o); return x.K == TK.Id && string.Equals(x.S, k, StringComparison.OrdinalIgnoreCase); }
        bool IsOp(string o, int off = 0) { var x = Pk(off); return x.K == TK.Op && x.S == o; }
        bool AcceptKw(string k) { if (!Kw(k)) return false; p++; return true; }
        bool AcceptOp(string o) { if (!IsOp(o)) return false; p++; return true; }
        void ExpectKw(string k) { if (!AcceptKw(k)) throw Syn(); }
        void ExpectOp(string o) { if (!AcceptOp(o)) throw Syn(); }
        SqlError Syn() { var x = Pk(); return new SqlError(102, x.K == TK.End ? "Incorrect syntax near the end of the statement." : "Incorrect syntax near '" + x.S + "'."); }
        string Ident() { var x = Pk(); if (x.K == TK.Id || x.K == TK.QId) { p++; return x.S; } throw Syn(); }
        string ObjName() { string n = Ident(); while (IsOp(".")) { while (AcceptOp(".")) { } n = Ident(); } return n; }
        bool AtAlias() { var x = Pk(); return x.K == TK.QId || (x.K == TK.Id && !Reserved.Contains(x.S)); }
        bool AtStmtEnd() { var x = Pk(); return x.K == TK.End || IsOp(";") || (x.K == TK.Id && Reserved.Contains(x.S) && !Kw("NULL")); }
        int Int() { var x = Nx(); if (x.K != TK.Num) throw Syn(); return int.Parse(x.S, CultureInfo.InvariantCulture); }

        public List<Stmt> ParseBatch()
        {
            var l = new List<Stmt>(); Stmt s;
            while ((s = ParseStmt()) != null) l.Add(s);
            return l;
        }

        Stmt ParseStmt()
        {
            while (AcceptOp(";")) { }
            var x = Pk();
            if (x.K == TK.End) return null;
            if (x.K != TK.Id) throw Syn();
            switch (x.S.ToUpperInvariant())
            {
                case "SELECT": return new SelectSt { S = ParseSelect() };
                case "INSERT": return ParseInsert();
                case "UPDATE": return ParseUpdate();
                case "DELETE":
                    {
                        p++; AcceptKw("FROM"); var d = new DeleteSt { Table = ObjName() };
                        if (AcceptKw("WHERE")) d.Where = ParseExpr();
                        return d;
                    }
                case "DECLARE":
                    {
                        p++; var d = new DeclareSt();
                        do
                        {
                            var v = Nx(); if (v.K != TK.Var) throw Syn();
                            AcceptKw("AS"); var ty = ParseType(); Expr init = null;
                            if (AcceptOp("=")) init = ParseExpr();
                            d.Vars.Add(Tuple.Create(v.S, ty, init));
                        } while (AcceptOp(","));
                        return d;
                    }
                case "SET": return ParseSet();
                case "USE": p++; return new UseSt { Db = Ident() };
                case "IF":
                    {
                        p++; var i = new IfSt { C = ParseExpr(), Then = ParseStmt() ?? throw Syn() };
                        while (AcceptOp(";")) { }
                        if (AcceptKw("ELSE")) i.Else = ParseStmt() ?? throw Syn();
                        return i;
                    }
                case "WHILE": p++; return new WhileSt { C = ParseExpr(), Body = ParseStmt() ?? throw Syn() };
                case "BEGIN":
                    {
                        p++;
                        if (AcceptKw("TRAN") || AcceptKw("TRANSACTION")) { SkipTranName(); return new TranSt { Kind = "begin" }; }
                        if (AcceptKw("DISTRIBUTED")) { if (!AcceptKw("TRAN")) ExpectKw("TRANSACTION"); SkipTranName(); return new TranSt { Kind = "begin" }; }
                        var b = new BlockSt();
                        while (true)
                        {
                            while (AcceptOp(";")) { }
                            if (AcceptKw("END")) return b;
                            b.Body.Add(ParseStmt() ?? throw Syn());
                        }
                    }
                case "COMMIT": case "ROLLBACK":
                    {
                        p++; if (!AcceptKw("TRAN") && !AcceptKw("TRANSACTION")) AcceptKw("WORK");
                        SkipTranName();
                        return new TranSt { Kind = x.S.ToLowerInvariant() };
                    }
                // SAVE TRANSACTION only reads the savepoint name and yields a no-op, so no
                // savepoint is recorded. SQL Server records a savepoint that ROLLBACK TRANSACTION
                // with that name can later return to.
                case "SAVE": p++; if (!AcceptKw("TRAN")) ExpectKw("TRANSACTION"); Ident(); return new NoopSt();
                case "CREATE": return ParseCreate();
                case "DROP":
                    {
                        p++; var d = new DropSt { Kind = Ident().ToUpperInvariant() };
                        if (d.Kind == "PROC") d.Kind = "PROCEDURE";
                        do d.Names.Add(ObjName()); while (AcceptOp(","));
                        return d;
                    }
                case "EXEC": case "EXECUTE": return ParseExec();
                case "BACKUP": case "RESTORE": return ParseBackup();
                // PRINT parses its expression and then discards it, so no message reaches the
                // client. SQL Server sends the text back as an informational message.
                case "PRINT": p++; ParseExpr(); return new NoopSt();
                // A RETURN value is parsed and dropped, so the statement carries no status code.
                // SQL Server hands that integer to the caller of the procedure.
                case "RETURN": p++; if (!AtStmtEnd()) ParseExpr(); return new ReturnSt();
                case "TRUNCATE": p++; ExpectKw("TABLE"); return new TruncateSt { Table = ObjName() };
                case "DBCC":
                    {
                        // DBCC reads the command name, any parenthesised arguments and any WITH
                        // options, then does nothing. SQL Server runs the named console command.
                        p++; Ident();
                        if (IsOp("(")) SkipGroup();
                        if (AcceptKw("WITH")) { do Ident(); while (AcceptOp(",")); }
                        return new NoopSt();
                    }
            }
            throw Syn();
        }

        void SkipTranName() { if (Pk().K == TK.Var || (AtAlias() && !Kw("SELECT"))) p++; }

        void SkipGroup()
        {
            ExpectOp("("); int depth = 1;
            while (depth > 0) { var x = Nx(); if (x.K == TK.End) throw Syn(); if (x.K == TK.Op && x.S == "(") depth++; if (x.K == TK.Op && x.S == ")") depth--; }
        }

        Stmt ParseSet()
        {
            p++;
            if (Pk().K == TK.Var) { var v = Nx().S; ExpectOp("="); return new SetVarSt { Var = v, E = ParseExpr() }; }
            var o = new SetOptSt { Opt = Ident().ToUpperInvariant() };
            if (o.Opt == "IDENTITY_INSERT") { o.Table = ObjName(); o.Val = Ident().ToUpperInvariant(); return o; }
            if (o.Opt == "TRANSACTION")
            {
                ExpectKw("ISOLATION"); ExpectKw("LEVEL");
                if (AcceptKw("READ")) Ident(); else if (AcceptKw("REPEATABLE")) ExpectKw("READ"); else Ident();
                return o;
            }
            while (AcceptOp(",")) Ident();
            var val = Nx(); if (val.K == TK.End) throw Syn();
            o.Val = val.S.ToUpperInvariant();
            return o;
        }

        Stmt ParseInsert()
        {
            p++; AcceptKw("INTO");
            var st = new InsertSt { Table = ObjName() };
            if (IsOp("(") && !Kw("SELECT", 1))
            {
                p++; st.Cols = new List<string>();
                do st.Cols.Add(Ident()); while (AcceptOp(","));
                ExpectOp(")");
            }
            if (AcceptKw("VALUES"))
            {
                st.Rows = new List<List<Expr>>();
                do
                {
                    ExpectOp("("); var row = new List<Expr>();
                    do row.Add(ParseExpr()); while (AcceptOp(","));
                    ExpectOp(")"); st.Rows.Add(row);
                } while (AcceptOp(","));
            }
            else if (Kw("DEFAULT")) { p++; ExpectKw("VALUES"); st.Rows = new List<List<Expr>> { new List<Expr>() }; st.Cols = new List<string>(); }
            else if (AcceptOp("(")) { st.Sel = ParseSelect(); ExpectOp(")"); }
            else st.Sel = ParseSelect();
            return st;
        }

        Stmt ParseUpdate()
        {
            p++; var st = new UpdateSt { Table = ObjName() };
            ExpectKw("SET");
            do
            {
                string c = Ident(); while (AcceptOp(".")) c = Ident();
                ExpectOp("="); st.Sets.Add(new KeyValuePair<string, Expr>(c, ParseExpr()));
            } while (AcceptOp(","));
            // UPDATE ... FROM is rejected here with error 102. SQL Server accepts a FROM clause
            // that joins other tables into the update.
            if (Kw("FROM")) throw new SqlError(102, "UPDATE ... FROM is not supported by this server.");
            if (AcceptKw("WHERE")) st.Where = ParseExpr();
            return st;
        }

        Stmt ParseCreate()
        {
            var start = Pk(); p++;
            string kind = Ident().ToUpperInvariant();
            if (kind == "TABLE") return ParseCreateTable();
            if (kind == "PROC" || kind == "PROCEDURE" || kind == "VIEW")
            {
                var st = new CreateObjSt { Kind = kind == "VIEW" ? "V" : "P", Name = ObjName(), Text = src.Substring(start.Pos).TrimEnd() };
                if (kind == "VIEW") { ExpectKw("AS"); st.View = ParseSelect(); AcceptOp(";"); if (Pk().K != TK.End) throw Syn(); }
                p = t.Count - 1;
                return st;
            }
            // Only TABLE, PROC/PROCEDURE and VIEW can be created. Other kinds, such as INDEX,
            // FUNCTION or TRIGGER, fail here, whereas SQL Server accepts them.
            throw new SqlError(102, "CREATE " + kind + " is not supported by this server.");
        }

        Stmt ParseCreateTable()
        {
            var st = new CreateTableSt { Name = ObjName() };
            ExpectOp("(");
            do
            {
                if (IsOp(")")) break;
                string cname = null;
                if (AcceptKw("CONSTRAINT")) cname = Ident();
                if (Kw("PRIMARY") || Kw("UNIQUE") || Kw("FOREIGN") || Kw("CHECK"))
                {
                    if (AcceptKw("PRIMARY"))
                    {
                        ExpectKw("KEY"); if (!AcceptKw("CLUSTERED")) AcceptKw("NONCLUSTERED");
                        ExpectOp("("); st.Pk = new List<string>(); st.PkName = cname;
                        do { st.Pk.Add(Ident()); if (!AcceptKw("ASC")) AcceptKw("DESC"); } while (AcceptOp(","));
                        ExpectOp(")");
                    }
                    // Table-level UNIQUE, FOREIGN KEY and CHECK constraints are skipped without
                    // being recorded, so nothing enforces them. SQL Server enforces all three.
                    SkipItem();
                    continue;
                }
                var c = new ColDef { Name = cname ?? Ident(), T = ParseType() };
                // The column options UNIQUE, ROWGUIDCOL, CLUSTERED/NONCLUSTERED, REFERENCES, CHECK
                // and COLLATE below are parsed and then dropped; none of them is stored in the
                // ColDef. In SQL Server, UNIQUE rejects duplicates, REFERENCES enforces the
                // foreign key, CHECK enforces its condition and COLLATE sets the column collation.
                while (!IsOp(",") && !IsOp(")"))
                {
                    if (AcceptKw("IDENTITY"))
                    {
                        c.Ident = true; c.Null = false;
                        // The IDENTITY increment is read and then thrown away, and only the seed
                        // is kept. SQL Server steps each new identity value by that increment.
                        if (AcceptOp("(")) { c.Seed = Int(); ExpectOp(","); Int(); ExpectOp(")"); }
                    }
                    else if (AcceptKw("NOT")) { if (AcceptKw("NULL")) c.Null = false; else { ExpectKw("FOR"); ExpectKw("REPLICATION"); } }
                    else if (AcceptKw("NULL")) c.Null = true;
                    else if (AcceptKw("CONSTRAINT")) c.DefName = Ident();
                    else if (AcceptKw("DEFAULT")) { int s0 = Pk().Pos; ParseExpr(); c.Default = src.Substring(s0, t[p - 1].End - s0); }
                    else if (AcceptKw("PRIMARY")) { ExpectKw("KEY"); if (!AcceptKw("CLUSTERED")) AcceptKw("NONCLUSTERED"); st.Pk = new List<string> { c.Name }; st.PkName = c.DefName; c.DefName = null; }
                    else if (AcceptKw("COLLATE")) Ident();
                    else if (AcceptKw("UNIQUE") || AcceptKw("ROWGUIDCOL") || AcceptKw("CLUSTERED") || AcceptKw("NONCLUSTERED")) { }
                    else if (AcceptKw("REFERENCES")) { ObjName(); if (IsOp("(")) SkipGroup(); }
                    else if (AcceptKw("CHECK")) SkipGroup();
                    else throw Syn();
                }
                st.Cols.Add(c);
            } while (AcceptOp(","));
            ExpectOp(")");
            while (AcceptKw("ON") || AcceptKw("TEXTIMAGE_ON")) Ident();
            return st;
        }

        void SkipItem()
        {
            int depth = 0;
            while (true)
            {
                var x = Pk();
                if (x.K == TK.End) throw Syn();
                if (x.K == TK.Op && depth == 0 && (x.S == "," || x.S == ")")) return;
                if (x.K == TK.Op && x.S == "(") depth++;
                if (x.K == TK.Op && x.S == ")") depth--;
                p++;
            }
        }

        Stmt ParseExec()
        {
            p++; var st = new ExecSt();
            if (AcceptOp("(")) { st.Dyn = ParseExpr(); ExpectOp(")"); return st; }
            if (Pk().K == TK.Var && IsOp("=", 1)) p += 2;
            st.Proc = ObjName();
            if (AtStmtEnd()) return st;
            do
            {
                string name = null;
                if (Pk().K == TK.Var && IsOp("=", 1)) { name = Nx().S; p++; }
                var e = ParseExpr();
                bool o = AcceptKw("OUTPUT") || AcceptKw("OUT");
                st.Args.Add(Tuple.Create(name, e, o));
            } while (AcceptOp(","));
            return st;
        }

        Stmt ParseBackup()
        {
            var st = new BackupSt { Restore = Kw("RESTORE") }; p++;
            if (AcceptKw("LOG")) st.Log = true; else ExpectKw("DATABASE");
            st.Db = Ident();
            if (st.Restore) ExpectKw("FROM");
            else if (!AcceptKw("TO")) { if (!st.Log) throw Syn(); ExpectKw("WITH"); Ident(); return st; }
            ExpectKw("DISK"); ExpectOp("="); st.File = ParsePrimary();
            if (AcceptKw("WITH"))
                do { Ident(); if (AcceptOp("=")) ParseExpr(); } while (AcceptOp(","));
            return st;
        }

        public TType ParseType()
        {
            string n = Ident().ToLowerInvariant();
            if (n == "double" && AcceptKw("PRECISION")) n = "float";
            int a = -2, b = -2;
            if (AcceptOp("("))
            {
                if (AcceptKw("MAX")) a = -1; else a = Int();
                if (AcceptOp(",")) b = Int();
                ExpectOp(")");
            }
            if (n == "float" || n == "real") a = -2;
            return TType.Make(n, a, b);
        }

        // ---- SELECT ----
        public Select ParseSelect()
        {
            var s = ParseSelectCore();
            if (AcceptKw("UNION")) { s.UnionAll = AcceptKw("ALL"); s.Union = ParseSelect(); }
            return s;
        }

        Select ParseSelectCore()
        {
            ExpectKw("SELECT"); var s = new Select();
            if (AcceptKw("DISTINCT")) s.Distinct = true; else AcceptKw("ALL");
            if (AcceptKw("TOP"))
            {
                if (AcceptOp("(")) { s.Top = ParseExpr(); ExpectOp(")"); } else s.Top = ParsePrimary();
                // TOP ... PERCENT fails here with error 102. SQL Server returns that percentage of
                // the result rows.
                if (Kw("PERCENT")) throw new SqlError(102, "TOP ... PERCENT is not supported by this server.");
            }
            do s.Items.Add(ParseSelItem()); while (AcceptOp(","));
            // SELECT ... INTO fails here with error 102. SQL Server creates a new table from the
            // result.
            if (Kw("INTO")) throw new SqlError(102, "SELECT ... INTO is not supported by this server.");
            if (AcceptKw("FROM")) ParseFrom(s.From);
            if (AcceptKw("WHERE")) s.Where = ParseExpr();
            if (AcceptKw("GROUP")) { ExpectKw("BY"); do s.Group.Add(ParseExpr()); while (AcceptOp(",")); }
            if (AcceptKw("HAVING")) s.Having = ParseExpr();
            if (AcceptKw("ORDER"))
            {
                ExpectKw("BY");
                do { var e = ParseExpr(); bool d = AcceptKw("DESC"); if (!d) AcceptKw("ASC"); s.Order.Add(new KeyValuePair<Expr, bool>(e, d)); } while (AcceptOp(","));
            }
            return s;
        }

        SelItem ParseSelItem()
        {
            var x = Pk();
            if (x.K == TK.Var && IsOp("=", 1)) { p += 2; return new SelItem { Var = x.S, E = ParseExpr() }; }
            if ((x.K == TK.QId || (x.K == TK.Id && !Reserved.Contains(x.S))) && IsOp("=", 1)) { p += 2; return new SelItem { Alias = x.S, E = ParseExpr() }; }
            if (IsOp("*")) { p++; return new SelItem { E = new StarRef() }; }
            if ((x.K == TK.Id || x.K == TK.QId) && IsOp(".", 1) && IsOp("*", 2)) { p += 3; return new SelItem { E = new StarRef { Q = x.S } }; }
            var it = new SelItem { E = ParseExpr() };
            if (AcceptKw("AS")) it.Alias = Pk().K == TK.Str ? Nx().S : Ident();
            else if (AtAlias() || Pk().K == TK.Str) it.Alias = Nx().S;
            return it;
        }

        void ParseFrom(List<Src> l)
        {
            l.Add(ParseSrc(null));
            while (true)
            {
                string j;
                if (AcceptOp(",")) { l.Add(ParseSrc(",")); continue; }
                if (AcceptKw("JOIN")) j = "INNER";
                else if (Kw("INNER") && Kw("JOIN", 1)) { p += 2; j = "INNER"; }
                else if (Kw("LEFT") || Kw("RIGHT") || Kw("FULL")) { j = Nx().S.ToUpperInvariant(); AcceptKw("OUTER"); ExpectKw("JOIN"); }
                else if (Kw("CROSS")) { p++; ExpectKw("JOIN"); j = "CROSS"; }
                else break;
                var s = ParseSrc(j);
                if (j != "CROSS") { ExpectKw("ON"); s.On = ParseExpr(); }
                l.Add(s);
            }
        }

        Src ParseSrc(string join)
        {
            var s = new Src { Join = join };
            if (AcceptOp("(")) { s.Sub = ParseSelect(); ExpectOp(")"); } else s.Table = ObjName();
            if (AcceptKw("AS") || AtAlias()) s.Alias = Ident();
            // Table hints such as WITH (NOLOCK) are skipped and have no effect. SQL Server applies
            // them to locking and index choice.
            if (Kw("WITH") && IsOp("(", 1)) { p++; SkipGroup(); }
            return s;
        }

        // ---- expressions ----
        public Expr ParseExpr()
        {
            var l = ParseAnd();
            while (AcceptKw("OR")) l = new BinE { Op = "OR", L = l, R = ParseAnd() };
            return l;
        }
        Expr ParseAnd()
        {
            var l = ParseNot();
            while (AcceptKw("AND")) l = new BinE { Op = "AND", L = l, R = ParseNot() };
            return l;
        }
        Expr ParseNot() => AcceptKw("NOT") ? new UnE { Op = "NOT", E = ParseNot() } : ParsePred();

        Expr ParsePred()
        {
            if (AcceptKw("EXISTS")) { ExpectOp("("); var sub = ParseSelect(); ExpectOp(")"); return new ExistsE { Sub = sub }; }
            var l = ParseAdd();
            while (true)
            {
                var x = Pk();
                if (x.K == TK.Op && (x.S == "=" || x.S == "<>" || x.S == "!=" || x.S == "<" || x.S == ">" || x.S == "<=" || x.S == ">=" || x.S == "!<" || x.S == "!>"))
                { p++; l = new BinE { Op = x.S, L = l, R = ParseAdd() }; continue; }
                if (AcceptKw("IS")) { bool n = AcceptKw("NOT"); ExpectKw("NULL"); l = new IsNullE { E = l, Not = n }; continue; }
                bool not = false;
                if (Kw("NOT") && (Kw("LIKE", 1) || Kw("IN", 1) || Kw("BETWEEN", 1))) { p++; not = true; }
                if (AcceptKw("LIKE"))
                {
                    l = new BinE { Op = not ? "NOT LIKE" : "LIKE", L = l, R = ParseAdd() };
                    // The ESCAPE character is parsed and then discarded, so the emitted LIKE has
                    // no ESCAPE clause and the character has no special meaning in the pattern.
                    // SQL Server uses it to escape the pattern's wildcards.
                    if (AcceptKw("ESCAPE")) ParsePrimary();
                    continue;
                }
                if (AcceptKw("BETWEEN")) { var lo = ParseAdd(); ExpectKw("AND"); l = new BetweenE { E = l, Lo = lo, Hi = ParseAdd(), Not = not }; continue; }
                if (AcceptKw("IN"))
                {
                    ExpectOp("("); var ie = new InE { E = l, Not = not };
                    if (Kw("SELECT")) ie.Sub = ParseSelect();
                    else { ie.List = new List<Expr>(); do ie.List.Add(ParseExpr()); while (AcceptOp(",")); }
                    ExpectOp(")"); l = ie; continue;
                }
                if (not) throw Syn();
                return l;
            }
        }

        Expr ParseAdd()
        {
            var l = ParseMul();
            while (IsOp("+") || IsOp("-") || IsOp("&") || IsOp("|") || IsOp("^")) { var o = Nx().S; l = new BinE { Op = o, L = l, R = ParseMul() }; }
            return l;
        }
        Expr ParseMul()
        {
            var l = ParseUnary();
            while (IsOp("*") || IsOp("/") || IsOp("%")) { var o = Nx().S; l = new BinE { Op = o, L = l, R = ParseUnary() }; }
            return l;
        }
        Expr ParseUnary()
        {
            if (AcceptOp("-")) { var e = ParseUnary(); if (e is Lit li && li.V != null && !(li.V is string)) return Negate(li); return new UnE { Op = "-", E = e }; }
            if (AcceptOp("+")) return ParseUnary();
            if (AcceptOp("~")) return new UnE { Op = "~", E = ParseUnary() };
            return ParsePrimary();
        }
        static Lit Negate(Lit l) => new Lit { V = l.V is long n ? (object)(-n) : l.V is decimal d ? (object)(-d) : -(double)l.V };

        public Expr ParsePrimary()
        {
            var x = Pk();
            Expr e;
            switch (x.K)
            {
                case TK.Num:
                    p++;
                    if (x.S.IndexOfAny(new[] { 'e', 'E' }) >= 0) e = new Lit { V = double.Parse(x.S, CultureInfo.InvariantCulture) };
                    else if (x.S.Contains('.')) e = new Lit { V = decimal.Parse(x.S, CultureInfo.InvariantCulture) };
                    else if (long.TryParse(x.S, NumberStyles.None, CultureInfo.InvariantCulture, out long n)) e = new Lit { V = n };
                    else e = new Lit { V = decimal.Parse(x.S, CultureInfo.InvariantCulture) };
                    break;
                case TK.Str: p++; e = new Lit { V = x.S, N = x.N }; break;
                case TK.Var: p++; e = new VarRef { Name = x.S }; break;
                case TK.Op:
                    if (x.S != "(") throw Syn();
                    p++;
                    if (Kw("SELECT")) e = new SubE { Sub = ParseSelect() }; else e = ParseExpr();
                    ExpectOp(")");
                    break;
                case TK.Id:
                case TK.QId:
                    e = ParseName(x);
                    break;
                default: throw Syn();
            }
            // A COLLATE clause is read and ignored, so the expression keeps its SQLite comparison
            // behaviour. SQL Server applies the named collation.
            if (AcceptKw("COLLATE")) Ident();
            return e;
        }

        Expr ParseName(Tok x)
        {
            string u = x.K == TK.Id ? x.S.ToUpperInvariant() : null;
            if (u == "NULL") { p++; return new Lit(); }
            if (u == "CASE")
            {
                p++; var c = new CaseE();
                if (!Kw("WHEN")) c.Op = ParseExpr();
                while (AcceptKw("WHEN")) { var w = ParseExpr(); ExpectKw("THEN"); c.W.Add(new[] { w, ParseExpr() }); }
                if (AcceptKw("ELSE")) c.Else = ParseExpr();
                ExpectKw("END");
                return c;
            }
            if (u == "CURRENT_TIMESTAMP") { p++; return new Call { Name = "getdate" }; }
            if (u != null && Reserved.Contains(u) && u != "LEFT" && u != "RIGHT") throw Syn();
            if (IsOp("(", 1))
            {
                p += 2; var f = new Call { Name = x.S.ToLowerInvariant() };
                if (f.Name == "cast") { f.Args.Add(ParseExpr()); ExpectKw("AS"); f.T = ParseType(); ExpectOp(")"); return f; }
                if (f.Name == "convert")
                {
                    f.T = ParseType(); ExpectOp(","); f.Args.Add(ParseExpr());
                    if (AcceptOp(",")) f.Args.Add(ParseExpr());
                    ExpectOp(")"); return f;
                }
                if (AcceptOp(")")) return f;
                if (IsOp("*")) { p++; f.Args.Add(new StarRef()); }
                else
                {
                    if (AcceptKw("DISTINCT")) f.Distinct = true; else AcceptKw("ALL");
                    do f.Args.Add(ParseExpr()); while (AcceptOp(","));
                }
                ExpectOp(")");
                return f;
            }
            p++;
            var parts = new List<string> { x.S };
            while (IsOp(".") && (Pk(1).K == TK.Id || Pk(1).K == TK.QId)) { p++; parts.Add(Nx().S); }
            return new ColRef { Name = parts[parts.Count - 1], Q = parts.Count > 1 ? parts[parts.Count - 2] : null };
        }
    }

    // ---------------- metadata used by the emitter ----------------
    class ColMeta { public string Name, Default; public TType T; public bool Nullable = true, Ident; }

    class TableMeta
    {
        public string Name, XType; public long Id; public List<ColMeta> Cols = new List<ColMeta>();
        public ColMeta Find(string n) => Cols.FirstOrDefault(c => string.Equals(c.Name, n, StringComparison.OrdinalIgnoreCase));
        public ColMeta IdentCol => Cols.FirstOrDefault(c => c.Ident);
    }

    // ---------------- T-SQL -> SQLite ----------------
    class Emitter
    {
        public Func<string, TableMeta> Meta;
        public Func<string, TType> VarType;
        public string DbName = "BraleBex";
        public HashSet<string> Used = new HashSet<string>();
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        class Scope { public List<KeyValuePair<string, TableMeta>> S = new List<KeyValuePair<string, TableMeta>>(); public Scope Up; }

        public static string QI(string n) => "\"" + n.Replace("\"", "\"\"") + "\"";
        public static string QS(string s) => "'" + s.Replace("'", "''") + "'";
        public static string PName(string v) => "@" + v.TrimStart('@').Replace("@", "_") + (v.StartsWith("@@") ? "__g" : "");
        static bool Eq(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

        TableMeta Table(string name)
        {
            return Meta(name) ?? throw new SqlError(208, "Invalid object name '" + name + "'.");
        }

        public string Select(Select s, out List<ColMeta> cols) => Sel(s, null, out cols);

        string Sel(Select s, Scope up, out List<ColMeta> cols)
        {
            var sc = new Scope { Up = up };
            var from = new StringBuilder();
            foreach (var src in s.From)
            {
                TableMeta m; string text;
                if (src.Sub != null)
                {
                    text = "(" + Sel(src.Sub, up, out var sub) + ")";
                    m = new TableMeta { Name = src.Alias ?? throw new SqlError(102, "A derived table needs an alias."), Cols = sub };
                }
                else { m = Table(src.Table); text = QI(m.Name); }
                string alias = src.Alias ?? m.Name;
                sc.S.Add(new KeyValuePair<string, TableMeta>(alias, m));
                if (src.Join == ",") from.Append(", "); else if (src.Join != null) from.Append(" " + src.Join + " JOIN ");
                from.Append(text + " AS " + QI(alias));
                if (src.On != null) from.Append(" ON " + E(src.On, sc).Item1);
            }
            cols = new List<ColMeta>(); var items = new List<string>();
            foreach (var it in s.Items)
            {
                if (it.E is StarRef st)
                {
                    bool any = false;
                    foreach (var kv in sc.S)
                        if (st.Q == null || Eq(kv.Key, st.Q))
                            foreach (var c in kv.Value.Cols) { any = true; items.Add(QI(kv.Key) + "." + QI(c.Name)); cols.Add(c); }
                    if (!any) throw new SqlError(263, st.Q == null ? "Must specify table to select from." : "The object name '" + st.Q + "' could not be bound.");
                    continue;
                }
                var (x, t) = E(it.E, sc);
                string name = it.Alias ?? (it.E is ColRef cr ? cr.Name : "");
                items.Add(x + " AS " + QI(name == "" ? "__c" + items.Count : name));
                var cm = it.E is ColRef cr2 ? FindCol(cr2, sc) : null;
                cols.Add(new ColMeta { Name = name, T = t, Nullable = cm == null || cm.Nullable, Ident = cm != null && cm.Ident });
            }
            var sb = new StringBuilder("SELECT ");
            if (s.Distinct) sb.Append("DISTINCT ");
            sb.Append(string.Join(", ", items));
            if (from.Length > 0) sb.Append(" FROM ").Append(from);
            if (s.Where != null) sb.Append(" WHERE ").Append(E(s.Where, sc).Item1);
            if (s.Group.Count > 0) sb.Append(" GROUP BY ").Append(string.Join(", ", s.Group.Select(g => E(g, sc).Item1)));
            if (s.Having != null) sb.Append(" HAVING ").Append(E(s.Having, sc).Item1);
            if (s.Union != null) sb.Append(s.UnionAll ? " UNION ALL " : " UNION ").Append(Sel(s.Union, up, out _));
            if (s.Order.Count > 0)
            {
                var ob = new List<string>();
                foreach (var o in s.Order)
                {
                    string x;
                    if (o.Key is ColRef c && c.Q == null && s.Items.Any(i => i.Alias != null && Eq(i.Alias, c.Name)) && FindCol(c, sc) == null) x = QI(c.Name);
                    else x = E(o.Key, sc).Item1;
                    ob.Add(x + (o.Value ? " DESC" : ""));
                }
                sb.Append(" ORDER BY ").Append(string.Join(", ", ob));
            }
            if (s.Top != null) sb.Append(" LIMIT ").Append(E(s.Top, sc).Item1);
            return sb.ToString();
        }

        ColMeta FindCol(ColRef c, Scope sc)
        {
            try { return Resolve(c, sc, out _); } catch (SqlError) { return null; }
        }

        ColMeta Resolve(ColRef c, Scope sc, out string alias)
        {
            bool qual = false;
            for (var s = sc; s != null; s = s.Up)
            {
                ColMeta found = null; alias = null;
                foreach (var kv in s.S)
                {
                    if (c.Q != null && !Eq(kv.Key, c.Q)) continue;
                    qual = true;
                    var col = kv.Value.Find(c.Name);
                    if (col == null) continue;
                    if (found != null) throw new SqlError(209, "Ambiguous column name '" + c.Name + "'.");
                    found = col; alias = kv.Key;
                }
                if (found != null) return found;
                if (qual && c.Q != null) break;
            }
            if (c.Q != null && !qual) throw new SqlError(4104, "The multi-part identifier \"" + c.Q + "." + c.Name + "\" could not be bound.");
            throw new SqlError(207, "Invalid column name '" + c.Name + "'.");
        }

        public Tuple<string, TType> Expr(Expr e) => E(e, null).ToTuple();

        (string, TType) E(Expr e, Scope sc)
        {
            switch (e)
            {
                case Lit l:
                    if (l.V == null) return ("NULL", TType.NullLit);
                    if (l.V is string s) return (QS(s), new TType(l.N ? "nvarchar" : "varchar", Math.Max(1, s.Length)));
                    if (l.V is long n) return (n.ToString(Inv), n >= int.MinValue && n <= int.MaxValue ? TType.Int : TType.BigInt);
                    if (l.V is decimal d) return (d.ToString(Inv), new TType("decimal", 0, 38, (decimal.GetBits(d)[3] >> 16) & 0xFF));
                    return (((double)l.V).ToString("R", Inv), TType.Float);
                case VarRef v:
                    {
                        var t = VarType(v.Name) ?? throw new SqlError(137, "Must declare the scalar variable \"" + v.Name + "\".");
                        Used.Add(v.Name); return (PName(v.Name), t);
                    }
                case ColRef c:
                    {
                        var col = Resolve(c, sc, out string alias);
                        return (QI(alias) + "." + QI(col.Name), col.T);
                    }
                case UnE u:
                    {
                        var (x, t) = E(u.E, sc);
                        if (u.Op == "NOT") return ("(NOT " + x + ")", TType.Bit);
                        return ("(" + u.Op + x + ")", t);
                    }
                case IsNullE i: return ("(" + E(i.E, sc).Item1 + (i.Not ? " IS NOT NULL)" : " IS NULL)"), TType.Bit);
                case BetweenE b:
                    {
                        var (x, t) = E(b.E, sc);
                        return ("(" + x + (b.Not ? " NOT" : "") + " BETWEEN " + Cmp(E(b.Lo, sc), t) + " AND " + Cmp(E(b.Hi, sc), t) + ")", TType.Bit);
                    }
                case InE i:
                    {
                        var (x, t) = E(i.E, sc);
                        string list = i.Sub != null ? Sel(i.Sub, sc, out _) : string.Join(", ", i.List.Select(a => Cmp(E(a, sc), t)));
                        return ("(" + x + (i.Not ? " NOT IN (" : " IN (") + list + "))", TType.Bit);
                    }
                case ExistsE ex: return ("(EXISTS (" + Sel(ex.Sub, sc, out _) + "))", TType.Bit);
                case SubE sq:
                    {
                        string q = Sel(sq.Sub, sc, out var cols);
                        return ("(" + q + ")", cols.Count > 0 ? cols[0].T : TType.NullLit);
                    }
                case CaseE c:
                    {
                        var sb = new StringBuilder("(CASE"); TType t = null;
                        if (c.Op != null) sb.Append(" " + E(c.Op, sc).Item1);
                        foreach (var w in c.W)
                        {
                            var (r, rt) = E(w[1], sc);
                            sb.Append(" WHEN " + E(w[0], sc).Item1 + " THEN " + r);
                            if (t == null || t.Nul) t = rt;
                        }
                        if (c.Else != null) { var (r, rt) = E(c.Else, sc); sb.Append(" ELSE " + r); if (t == null || t.Nul) t = rt; }
                        return (sb.Append(" END)").ToString(), t ?? TType.NullLit);
                    }
                case BinE b: return Bin(b, sc);
                case Call f: return Fn(f, sc);
                case StarRef _: throw new SqlError(102, "Incorrect syntax near '*'.");
            }
            throw new SqlError(102, "Unsupported expression.");
        }

        /// <summary>A value compared with a datetime is turned into the stored datetime text first.</summary>
        static string Cmp((string, TType) v, TType other) => other.IsDt && !v.Item2.IsDt && !v.Item2.Nul ? "tsql_dt(" + v.Item1 + ")" : v.Item1;

        (string, TType) Bin(BinE b, Scope sc)
        {
            var (ls, lt) = E(b.L, sc); var (rs, rt) = E(b.R, sc);
            switch (b.Op)
            {
                case "AND": case "OR": return ("(" + ls + " " + b.Op + " " + rs + ")", TType.Bit);
                case "LIKE": case "NOT LIKE": return ("(" + ls + " " + b.Op + " " + rs + ")", TType.Bit);
                case "=": case "<>": case "!=": case "<": case ">": case "<=": case ">=": case "!<": case "!>":
                    {
                        string op = b.Op == "!=" ? "<>" : b.Op == "!<" ? ">=" : b.Op == "!>" ? "<=" : b.Op;
                        return ("(" + Cmp((ls, lt), rt) + " " + op + " " + Cmp((rs, rt), lt) + ")", TType.Bit);
                    }
                case "+":
                    if ((lt.IsStr || lt.Nul) && (rt.IsStr || rt.Nul) && !(lt.Nul && rt.Nul))
                    {
                        bool uni = lt.IsUni || rt.IsUni; int len = lt.L < 0 || rt.L < 0 ? -1 : Math.Min(uni ? 4000 : 8000, lt.L + rt.L);
                        return ("(" + ls + " || " + rs + ")", new TType(uni ? "nvarchar" : "varchar", len));
                    }
                    if (lt.IsDt && rt.IsNum) return ("tsql_dateadd('day', " + rs + ", " + ls + ")", TType.DateTime);
                    if (rt.IsDt && lt.IsNum) return ("tsql_dateadd('day', " + ls + ", " + rs + ")", TType.DateTime);
                    break;
                case "-":
                    if (lt.IsDt && rt.IsNum) return ("tsql_dateadd('day', -(" + rs + "), " + ls + ")", TType.DateTime);
                    break;
            }
            return ("(" + ls + " " + b.Op + " " + rs + ")", Arith(b.Op, lt, rt));
        }

        static TType Arith(string op, TType a, TType b)
        {
            if (a.Nul) return b; if (b.Nul) return a;
            if (a.IsFlt || b.IsFlt) return TType.Float;
            if (a.IsDec || b.IsDec)
            {
                int sa = a.IsDec ? a.S : 0, sb = b.IsDec ? b.S : 0;
                int s = op == "*" ? sa + sb : op == "/" ? Math.Max(6, sa) : Math.Max(sa, sb);
                return new TType("decimal", 0, 38, Math.Min(s, 18));
            }
            if (a.N == "bigint" || b.N == "bigint") return TType.BigInt;
            if (a.IsStr && b.IsStr) return a;
            return a.IsStr ? (b.IsInt ? TType.Int : b) : b.IsStr ? (a.IsInt ? TType.Int : a) : TType.Int;
        }

        static string Part(Expr e)
        {
            string p = e is ColRef c && c.Q == null ? c.Name : e is Lit l && l.V is string s ? s : throw new SqlError(155, "Invalid date part.");
            switch (p.ToLowerInvariant())
            {
                case "year": case "yy": case "yyyy": return "year";
                case "quarter": case "qq": case "q": return "quarter";
                case "month": case "mm": case "m": return "month";
                case "dayofyear": case "dy": case "y": return "dayofyear";
                case "day": case "dd": case "d": return "day";
                case "week": case "wk": case "ww": return "week";
                case "weekday": case "dw": return "weekday";
                case "hour": case "hh": return "hour";
                case "minute": case "mi": case "n": return "minute";
                case "second": case "ss": case "s": return "second";
                case "millisecond": case "ms": return "millisecond";
            }
            throw new SqlError(155, "'" + p + "' is not a recognized datediff option.");
        }

        (string, TType) Fn(Call f, Scope sc)
        {
            var a = new List<(string, TType)>();
            Func<int, string> A = i => a[i].Item1;
            Func<int, (string, TType)> Args = n =>
            {
                if (f.Args.Count != n) throw new SqlError(174, "The " + f.Name + " function requires " + n + " argument(s).");
                foreach (var x in f.Args) a.Add(E(x, sc));
                return a.Count > 0 ? a[0] : ("", TType.NullLit);
            };
            switch (f.Name)
            {
                case "count":
                    if (f.Args.Count == 1 && f.Args[0] is StarRef) return ("count(*)", TType.Int);
                    Args(1); return ("count(" + (f.Distinct ? "DISTINCT " : "") + A(0) + ")", TType.Int);
                case "sum": case "avg": case "min": case "max":
                    {
                        var (x, t) = Args(1); string d = f.Distinct ? "DISTINCT " : "";
                        if (f.Name == "min" || f.Name == "max") return (f.Name + "(" + d + x + ")", t);
                        if (t.IsInt || t.IsBit) { TType r = t.N == "bigint" ? TType.BigInt : TType.Int; return (f.Name == "sum" ? "sum(" + d + x + ")" : "CAST(avg(" + d + x + ") AS INTEGER)", r); }
                        if (t.IsDec) return (f.Name + "(" + d + x + ")", new TType("decimal", 0, 38, f.Name == "avg" ? Math.Max(6, t.S) : t.S));
                        return (f.Name + "(" + d + x + ")", TType.Float);
                    }
                case "getdate": Args(0); return ("tsql_now()", TType.DateTime);
                case "getutcdate": Args(0); return ("tsql_utcnow()", TType.DateTime);
                case "datediff":
                    if (f.Args.Count != 3) throw new SqlError(174, "The datediff function requires 3 argument(s).");
                    return ("tsql_datediff('" + Part(f.Args[0]) + "', " + E(f.Args[1], sc).Item1 + ", " + E(f.Args[2], sc).Item1 + ")", TType.Int);
                case "dateadd":
                    if (f.Args.Count != 3) throw new SqlError(174, "The dateadd function requires 3 argument(s).");
                    return ("tsql_dateadd('" + Part(f.Args[0]) + "', " + E(f.Args[1], sc).Item1 + ", " + E(f.Args[2], sc).Item1 + ")", TType.DateTime);
                case "datepart":
                    if (f.Args.Count != 2) throw new SqlError(174, "The datepart function requires 2 argument(s).");
                    return ("tsql_datepart('" + Part(f.Args[0]) + "', " + E(f.Args[1], sc).Item1 + ")", TType.Int);
                case "year": case "month": case "day": Args(1); return ("tsql_datepart('" + f.Name + "', " + A(0) + ")", TType.Int);
                case "len": Args(1); return ("length(rtrim(" + A(0) + "))", TType.Int);
                case "isnull": { var (x, t) = Args(2); return ("ifnull(" + x + ", " + A(1) + ")", t.Nul ? a[1].Item2 : t); }
                case "coalesce":
                    foreach (var x in f.Args) a.Add(E(x, sc));
                    return ("coalesce(" + string.Join(", ", a.Select(x => x.Item1)) + ")", a.Select(x => x.Item2).FirstOrDefault(t => !t.Nul) ?? TType.NullLit);
                case "nullif": { var (x, t) = Args(2); return ("nullif(" + x + ", " + A(1) + ")", t); }
                case "upper": case "lower": case "ltrim": case "rtrim": { var (x, t) = Args(1); return (f.Name + "(" + x + ")", t); }
                case "substring": { var (x, t) = Args(3); return ("substr(" + x + ", " + A(1) + ", " + A(2) + ")", t); }
                case "left": { var (x, t) = Args(2); return ("substr(" + x + ", 1, " + A(1) + ")", t); }
                case "right": { var (x, t) = Args(2); return ("substr(" + x + ", -(" + A(1) + "))", t); }
                case "replace": { var (x, t) = Args(3); return ("replace(" + x + ", " + A(1) + ", " + A(2) + ")", t); }
                // CHARINDEX takes exactly two arguments here. SQL Server also accepts an optional
                // third argument, the start position; in this stub a third argument fails with
                // error 174.
                case "charindex": Args(2); return ("instr(" + A(1) + ", " + A(0) + ")", TType.Int);
                case "abs": { var (x, t) = Args(1); return ("abs(" + x + ")", t); }
                // ROUND takes exactly two arguments here. SQL Server accepts an optional third
                // argument that truncates instead of rounding when it is nonzero; in this stub it
                // fails with error 174.
                case "round": { var (x, t) = Args(2); return ("round(" + x + ", " + A(1) + ")", t); }
                case "cast": case "convert":
                    {
                        var (x, t) = E(f.Args[0], sc); var to = f.T;
                        if (to.IsStr)
                        {
                            if (t.IsDt) return ("tsql_dtstr(" + x + ", " + (f.Args.Count > 1 ? E(f.Args[1], sc).Item1 : "0") + ")", to);
                            if (t.IsDec) return ("printf('%." + t.S + "f', " + x + ")", to);
                            return ("CAST(" + x + " AS TEXT)", to);
                        }
                        return (Conv(x, t, to), to);
                    }
                // DB_NAME takes no argument and returns the fixed DbName. SQL Server also accepts
                // a database id and returns the name of that database.
                case "db_name": Args(0); return (QS(DbName), new TType("nvarchar", 128));
                // USER_NAME and CURRENT_USER always give 'dbo', SUSER_SNAME and SYSTEM_USER always
                // give 'sa', and HOST_NAME and APP_NAME always give an empty string, whatever
                // connection runs them. In SQL Server they report the current user, the login, the
                // client host and the application.
                case "user_name": case "current_user": Args(0); return ("'dbo'", new TType("nvarchar", 128));
                case "suser_sname": case "system_user": Args(0); return ("'sa'", new TType("nvarchar", 128));
                case "host_name": case "app_name": Args(0); return ("''", new TType("nvarchar", 128));
                // SCOPE_IDENTITY and IDENT_CURRENT both return the @@identity value, and
                // IDENT_CURRENT's table argument is never read. In SQL Server, IDENT_CURRENT
                // returns the last identity generated for the named table by any session, and
                // SCOPE_IDENTITY ignores values produced in other scopes such as triggers.
                case "scope_identity": case "ident_current":
                    Used.Add("@@identity"); return (PName("@@identity"), TType.Identity);
                case "object_id": Args(1); return ("(SELECT id FROM \"sysobjects\" WHERE name = tsql_objname(" + A(0) + "))", TType.Int);
                case "objectproperty":
                    {
                        Args(2);
                        string prop = f.Args[1] is Lit l && l.V is string ps ? ps.ToLowerInvariant() : "";
                        // OBJECTPROPERTY understands only IsUserTable, IsProcedure and IsView, and
                        // raises error 50000 for any other property. SQL Server answers many more
                        // properties.
                        string xt = prop == "isusertable" ? "U" : prop == "isprocedure" ? "P" : prop == "isview" ? "V" : throw new SqlError(50000, "OBJECTPROPERTY '" + prop + "' is not supported.");
                        return ("(SELECT CASE WHEN xtype = '" + xt + "' THEN 1 ELSE 0 END FROM \"sysobjects\" WHERE id = " + A(0) + ")", TType.Int);
                    }
                case "columnproperty":
                    {
                        Args(3);
                        string prop = f.Args[2] is Lit l && l.V is string ps ? ps.ToLowerInvariant() : "";
                        // COLUMNPROPERTY supports only IsIdentity, Precision, Scale and
                        // AllowsNull, and raises error 50000 for any other property. SQL Server
                        // answers many more properties.
                        string col = prop == "isidentity" ? "isidentity" : prop == "precision" ? "prec" : prop == "scale" ? "scale" : prop == "allowsnull" ? "isnullable"
                            : throw new SqlError(50000, "COLUMNPROPERTY '" + prop + "' is not supported.");
                        return ("(SELECT " + col + " FROM \"syscolumns\" WHERE id = " + A(0) + " AND name = " + A(1) + ")", TType.Int);
                    }
            }
            throw new SqlError(195, "'" + f.Name + "' is not a recognized built-in function name.");
        }

        /// <summary>Converts a value of type from into the stored form of type to (datetime text, 0/1 bits, ...).</summary>
        public static string Conv(string x, TType from, TType to)
        {
            if (from.Nul) return x;
            if (to.IsDt && !from.IsDt) return "tsql_dt(" + x + ")";
            if (to.IsBit && !from.IsBit) return "tsql_bit(" + x + ")";
            if (to.IsInt && !from.IsInt && !from.IsBit) return "CAST(" + x + " AS INTEGER)";
            if (to.IsDec && !from.IsInt && !from.IsBit) return "round(CAST(" + x + " AS REAL), " + to.S + ")";
            if (to.IsFlt && !from.IsNum) return "CAST(" + x + " AS REAL)";
            if (to.IsStr && !from.IsStr) return from.IsDt ? "tsql_dtstr(" + x + ", 0)" : "CAST(" + x + " AS TEXT)";
            return x;
        }

        // ---- DML ----
        public string Insert(InsertSt st, out TableMeta m)
        {
            m = Table(st.Table);
            if (m.XType != "U") throw new SqlError(4406, "Update or insert of view or function '" + m.Name + "' failed.");
            var tm = m;
            var cols = st.Cols != null ? st.Cols.Select(n => tm.Find(n) ?? throw new SqlError(207, "Invalid column name '" + n + "'.")).ToList()
                                       : m.Cols.Where(c => !c.Ident).ToList();
            var extra = m.Cols.Where(c => c.Default != null && !cols.Contains(c)).ToList();
            var names = string.Join(", ", cols.Concat(extra).Select(c => QI(c.Name)));
            var defs = extra.Select(c => { var (x, t) = E(new Parser(c.Default).ParseExpr(), null); return Conv(x, t, c.T); }).ToList();
            var sb = new StringBuilder("INSERT INTO " + QI(m.Name) + (names.Length > 0 ? " (" + names + ")" : ""));
            if (st.Rows != null)
            {
                if (names.Length == 0) return sb.Append(" DEFAULT VALUES").ToString();
                sb.Append(" VALUES ");
                for (int r = 0; r < st.Rows.Count; r++)
                {
                    var row = st.Rows[r];
                    if (row.Count != cols.Count)
                        throw new SqlError(row.Count > cols.Count ? 110 : 109, row.Count > cols.Count
                            ? "There are fewer columns in the INSERT statement than values specified in the VALUES clause. The number of values in the VALUES clause must match the number of columns specified in the INSERT statement."
                            : "There are more columns in the INSERT statement than values specified in the VALUES clause. The number of values in the VALUES clause must match the number of columns specified in the INSERT statement.");
                    var vals = row.Select((e, i) => { var (x, t) = E(e, null); return Conv(x, t, cols[i].T); }).Concat(defs);
                    sb.Append(r > 0 ? ", (" : "(").Append(string.Join(", ", vals)).Append(")");
                }
                return sb.ToString();
            }
            string q = Sel(st.Sel, null, out var oc);
            if (oc.Count != cols.Count) throw new SqlError(120, "The select list for the INSERT statement contains " + (oc.Count > cols.Count ? "more" : "fewer") + " items than the insert list.");
            return sb.Append(" SELECT *" + string.Concat(defs.Select(d => ", " + d)) + " FROM (" + q + ")").ToString();
        }

        public string Update(UpdateSt st, out TableMeta m)
        {
            m = Table(st.Table);
            var sc = new Scope(); sc.S.Add(new KeyValuePair<string, TableMeta>(m.Name, m));
            var sets = new List<string>();
            foreach (var kv in st.Sets)
            {
                var c = m.Find(kv.Key) ?? throw new SqlError(207, "Invalid column name '" + kv.Key + "'.");
                var (x, t) = E(kv.Value, sc);
                sets.Add(QI(c.Name) + " = " + Conv(x, t, c.T));
            }
            return "UPDATE " + QI(m.Name) + " SET " + string.Join(", ", sets) + (st.Where != null ? " WHERE " + E(st.Where, sc).Item1 : "");
        }

        public string Delete(DeleteSt st, out TableMeta m)
        {
            m = Table(st.Table);
            var sc = new Scope(); sc.S.Add(new KeyValuePair<string, TableMeta>(m.Name, m));
            return "DELETE FROM " + QI(m.Name) + (st.Where != null ? " WHERE " + E(st.Where, sc).Item1 : "");
        }
    }
}
