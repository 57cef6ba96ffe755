// SQL Server stand-in: splits T-SQL batches into statements and rewrites the T-SQL syntax PostgreSQL lacks.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    enum Tk { Word, Quoted, Str, Num, Var, SysVar, Op, Param }

    class Token
    {
        public Tk Kind;
        public string Text;   // word, quoted name (without quotes), string content, number, @name, operator
        public bool Space;    // whitespace or a comment stood before it
        public Token(Tk k, string t, bool sp = true) { Kind = k; Text = t; Space = sp; }
        public bool Is(string word) { return Kind == Tk.Word && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase); }
        public bool IsOp(string op) { return Kind == Tk.Op && Text == op; }
        public string Upper { get { return Text.ToUpperInvariant(); } }
        public override string ToString() { return Text; }
    }

    static class TSql
    {
        public static List<Token> Tokenize(string sql)
        {
            var list = new List<Token>();
            int i = 0, n = sql.Length;
            bool space = false;
            while (i < n)
            {
                char c = sql[i];
                if (char.IsWhiteSpace(c)) { space = true; i++; continue; }
                if (c == '-' && i + 1 < n && sql[i + 1] == '-') { while (i < n && sql[i] != '\n') i++; space = true; continue; }
                if (c == '/' && i + 1 < n && sql[i + 1] == '*')
                {
                    int depth = 0;
                    do
                    {
                        if (i + 1 < n && sql[i] == '/' && sql[i + 1] == '*') { depth++; i += 2; }
                        else if (i + 1 < n && sql[i] == '*' && sql[i + 1] == '/') { depth--; i += 2; }
                        else i++;
                    } while (i < n && depth > 0);
                    space = true; continue;
                }
                int start = i;
                Token t;
                if ((c == 'N' || c == 'n') && i + 1 < n && sql[i + 1] == '\'') { i++; t = new Token(Tk.Str, ReadQuoted(sql, ref i, '\'', '\'')); }
                else if (c == '\'') t = new Token(Tk.Str, ReadQuoted(sql, ref i, '\'', '\''));
                else if (c == '[') t = new Token(Tk.Quoted, ReadQuoted(sql, ref i, '[', ']'));
                else if (c == '"') t = new Token(Tk.Quoted, ReadQuoted(sql, ref i, '"', '"'));
                else if (c == '@' && i + 1 < n && sql[i + 1] == '@') { i += 2; while (i < n && IsWordChar(sql[i])) i++; t = new Token(Tk.SysVar, sql.Substring(start, i - start)); }
                else if (c == '@' || c == '#' && i + 1 < n && IsWordChar(sql[i + 1]))
                {
                    i++; while (i < n && IsWordChar(sql[i])) i++;
                    t = new Token(c == '@' ? Tk.Var : Tk.Word, sql.Substring(start, i - start));
                }
                else if (c == '0' && i + 1 < n && (sql[i + 1] == 'x' || sql[i + 1] == 'X'))
                {
                    i += 2; while (i < n && Uri.IsHexDigit(sql[i])) i++;
                    t = new Token(Tk.Num, sql.Substring(start, i - start));
                }
                else if (char.IsDigit(c) || c == '.' && i + 1 < n && char.IsDigit(sql[i + 1]))
                {
                    while (i < n && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
                    if (i < n && (sql[i] == 'e' || sql[i] == 'E') && i + 1 < n && (char.IsDigit(sql[i + 1]) || (sql[i + 1] == '-' || sql[i + 1] == '+') && i + 2 < n && char.IsDigit(sql[i + 2])))
                    { i += 2; while (i < n && char.IsDigit(sql[i])) i++; }
                    t = new Token(Tk.Num, sql.Substring(start, i - start));
                }
                else if (IsWordChar(c) || c == '$') { while (i < n && (IsWordChar(sql[i]) || sql[i] == '$')) i++; t = new Token(Tk.Word, sql.Substring(start, i - start)); }
                else
                {
                    string two = i + 1 < n ? sql.Substring(i, 2) : null;
                    if (two == "<=" || two == ">=" || two == "<>" || two == "!=" || two == "!<" || two == "!>" || two == "||" || two == "::" || two == "+=" || two == "-=") { t = new Token(Tk.Op, two); i += 2; }
                    else { t = new Token(Tk.Op, c.ToString()); i++; }
                }
                t.Space = space;
                space = false;
                list.Add(t);
            }
            return list;
        }

        static bool IsWordChar(char c) { return char.IsLetterOrDigit(c) || c == '_'; }

        static string ReadQuoted(string s, ref int i, char open, char close)
        {
            var sb = new StringBuilder();
            i++;
            while (i < s.Length)
            {
                if (s[i] == close)
                {
                    if (i + 1 < s.Length && s[i + 1] == close) { sb.Append(close); i += 2; continue; }
                    i++;
                    return sb.ToString();
                }
                sb.Append(s[i++]);
            }
            // A string or name whose closing quote is missing runs to the end of the text and is
            // accepted here; SQL Server rejects it with an unclosed quotation mark error.
            return sb.ToString();
        }

        // ------------------------------------------------------------------ statements

        static readonly HashSet<string> Starters = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
            "SELECT", "INSERT", "UPDATE", "DELETE", "DECLARE", "SET", "EXEC", "EXECUTE", "IF", "BEGIN", "COMMIT", "ROLLBACK",
            "SAVE", "CREATE", "ALTER", "DROP", "TRUNCATE", "RETURN", "PRINT", "WHILE", "USE", "RAISERROR", "GRANT", "WITH", "MERGE" };

        /// <summary>A statement, or a block: IF, BEGIN..END, BEGIN TRY..END CATCH, WHILE.</summary>
        public class Stmt
        {
            public string Kind;             // "simple", "block", "if", "try", "while"
            public List<Token> Tokens;      // simple: the statement; if/while: the condition
            public List<Stmt> Body, Else;   // block/try: Body (and Else = the CATCH block); if: Body[0], Else
        }

        public static List<Stmt> Parse(List<Token> t)
        {
            int i = 0;
            var list = new List<Stmt>();
            while (i < t.Count)
            {
                var s = ParseOne(t, ref i);
                if (s != null) list.Add(s);
                else if (i < t.Count) i++; // stray END/ELSE
            }
            return list;
        }

        static Stmt ParseOne(List<Token> t, ref int i)
        {
            while (i < t.Count && t[i].IsOp(";")) i++;
            if (i >= t.Count) return null;
            var first = t[i];
            if (first.Is("END") || first.Is("ELSE")) return null;
            if (first.Is("BEGIN") && i + 1 < t.Count && t[i + 1].Is("TRY"))
            {
                i += 2;
                var body = ParseUntilEnd(t, ref i, "TRY");
                var s = new Stmt { Kind = "try", Body = body, Else = new List<Stmt>() };
                while (i < t.Count && t[i].IsOp(";")) i++;
                if (i + 1 < t.Count && t[i].Is("BEGIN") && t[i + 1].Is("CATCH")) { i += 2; s.Else = ParseUntilEnd(t, ref i, "CATCH"); }
                return s;
            }
            if (first.Is("BEGIN") && !(i + 1 < t.Count && (t[i + 1].Is("TRAN") || t[i + 1].Is("TRANSACTION") || t[i + 1].Is("DISTRIBUTED"))))
            {
                i++;
                return new Stmt { Kind = "block", Body = ParseUntilEnd(t, ref i, null) };
            }
            if (first.Is("IF") || first.Is("WHILE"))
            {
                i++;
                var cond = ReadStatementTokens(t, ref i, true);
                var s = new Stmt { Kind = first.Is("IF") ? "if" : "while", Tokens = cond, Body = new List<Stmt>() };
                var then = ParseOne(t, ref i);
                if (then != null) s.Body.Add(then);
                int save = i;
                while (i < t.Count && t[i].IsOp(";")) i++;
                if (s.Kind == "if" && i < t.Count && t[i].Is("ELSE"))
                {
                    i++;
                    var e = ParseOne(t, ref i);
                    s.Else = new List<Stmt>();
                    if (e != null) s.Else.Add(e);
                }
                else i = save;
                return s;
            }
            var toks = ReadStatementTokens(t, ref i, false);
            return new Stmt { Kind = "simple", Tokens = toks };
        }

        static List<Stmt> ParseUntilEnd(List<Token> t, ref int i, string word)
        {
            var list = new List<Stmt>();
            while (i < t.Count)
            {
                while (i < t.Count && t[i].IsOp(";")) i++;
                if (i >= t.Count) break;
                if (t[i].Is("END"))
                {
                    i++;
                    if (word != null && i < t.Count && t[i].Is(word)) i++;
                    break;
                }
                var s = ParseOne(t, ref i);
                if (s != null) list.Add(s);
                else i++;
            }
            return list;
        }

        /// <summary>Reads the tokens of one statement (or an IF condition) up to where the next one starts.</summary>
        static List<Token> ReadStatementTokens(List<Token> t, ref int i, bool condition)
        {
            var res = new List<Token>();
            int depth = 0, caseDepth = 0;
            string lead = condition ? "IF" : t[i].Upper;
            bool seenSet = false, seenSelect = false, seenValues = false;
            bool wholeRest = !condition && (lead == "CREATE" || lead == "ALTER") && i + 1 < t.Count &&
                (t[i + 1].Is("PROCEDURE") || t[i + 1].Is("PROC") || t[i + 1].Is("FUNCTION") || t[i + 1].Is("TRIGGER") || t[i + 1].Is("VIEW"));
            int startIdx = i;
            while (i < t.Count)
            {
                var tok = t[i];
                if (wholeRest) { res.Add(tok); i++; continue; }
                if (tok.IsOp("(")) depth++;
                else if (tok.IsOp(")")) depth--;
                else if (depth == 0 && tok.IsOp(";")) { i++; break; }
                else if (depth <= 0 && tok.Kind == Tk.Word && i > startIdx)
                {
                    var prev = res.Count > 0 ? res[res.Count - 1] : null;
                    string u = tok.Upper;
                    if (u == "CASE") caseDepth++;
                    else if (u == "END") { if (caseDepth > 0) caseDepth--; else break; }
                    else if (u == "ELSE" && caseDepth == 0) break;
                    else if (caseDepth == 0 && IsStarter(tok, prev, lead, t, i, condition, seenSet, seenSelect, seenValues)) break;
                    if (u == "SET") seenSet = true;
                    if (u == "SELECT") seenSelect = true;
                    if (u == "VALUES") seenValues = true;
                }
                else if (tok.Kind == Tk.Word)
                {
                    string u = tok.Upper;
                    if (u == "CASE") caseDepth++;
                    else if (u == "END" && caseDepth > 0) caseDepth--;
                    if (i == startIdx && u == "SELECT") seenSelect = true;
                }
                res.Add(tok);
                i++;
            }
            return res;
        }

        static bool IsStarter(Token tok, Token prev, string lead, List<Token> t, int i, bool condition, bool seenSet, bool seenSelect, bool seenValues)
        {
            if (!Starters.Contains(tok.Text)) return false;
            string u = tok.Upper;
            string p = prev == null ? "" : prev.Kind == Tk.Word ? prev.Upper : prev.Text;
            switch (u)
            {
                case "SELECT":
                    if (p == "UNION" || p == "ALL" || p == "EXCEPT" || p == "INTERSECT" || p == "AS" || p == "(" || p == "EXISTS") return false;
                    if (condition) return true;
                    if (lead == "INSERT" && !seenSelect && !seenValues) return false;
                    if (lead == "WITH" && !seenSelect) return false;
                    if (lead == "DECLARE" && p == "FOR") return false;
                    return true;
                case "SET":
                    if (lead == "UPDATE" && !seenSet) return false;
                    if (p == "DELETE" || p == "UPDATE") return false;
                    return true;
                case "INSERT": case "UPDATE": case "DELETE":
                    return p != "ON" && p != "FOR" && p != "AFTER" && p != "OF" && p != "INSTEAD" && p != ",";
                case "WITH":
                    return i + 2 < t.Count && (t[i + 1].Kind == Tk.Word || t[i + 1].Kind == Tk.Quoted) && (t[i + 2].Is("AS") || t[i + 2].IsOp("("));
                case "IF":
                    return p != "TABLE" && p != "VIEW" && p != "PROCEDURE" && p != "FUNCTION" && p != "INDEX" && p != "SCHEMA" && p != "EXISTS";
                case "DROP": case "ALTER": case "CREATE":
                    return lead != "ALTER" || p != "," && p != "TABLE";
                case "BEGIN": case "COMMIT": case "ROLLBACK": case "SAVE":
                    return true;
                case "EXEC": case "EXECUTE":
                    return p != "AS" && p != "WITH";
                default:
                    return true;
            }
        }

        // ------------------------------------------------------------------ rewriting

        static readonly HashSet<string> Keywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
            "select","from","where","and","or","not","null","is","in","as","on","join","left","right","inner","outer","cross","full",
            "group","by","order","having","top","distinct","union","all","insert","into","values","update","set","delete","case",
            "when","then","else","end","exists","between","like","ilike","asc","desc","with","limit","offset","over","partition",
            "default","primary","key","foreign","references","constraint","unique","check","create","table","alter","drop","add",
            "column","index","view","returning","true","false","cast","convert","coalesce","nullif","any","some","escape","apply",
            "lateral","except","intersect","fetch","next","rows","row","only","percent","ties","collate","begin","commit","rollback",
            "transaction","tran","declare","exec","execute","if","return","int","integer","bigint","smallint","tinyint","bit",
            "decimal","numeric","float","real","varchar","nvarchar","char","nchar","text","ntext","datetime","datetime2","date",
            "time","uniqueidentifier","varbinary","binary","image","money","boolean","timestamp","double","precision","max",
            "identity","clustered","nonclustered","count","sum","avg","min","max","substring","trim","extract","interval","zone",
            "at","current_timestamp","current_date","user","session_user","dbo","procedure","function","trigger","schema","use",
            "nocount","off","print","raiserror","while","go","using","merge","matched","output","inserted","deleted","filter","nulls","first","last"
        };

        /// <summary>
        /// datetime maps to timestamp(3), which keeps whole milliseconds; SQL Server's datetime
        /// rounds to steps of .000, .003 and .007 seconds, so stored values can differ in the last
        /// digit.
        /// </summary>
        static readonly Dictionary<string, string> TypeMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) {
            { "nvarchar", "varchar" }, { "varchar", "varchar" }, { "nchar", "char" }, { "char", "char" }, { "ntext", "text" },
            { "text", "text" }, { "datetime", "timestamp(3)" }, { "datetime2", "timestamp" }, { "smalldatetime", "timestamp(0)" },
            { "datetimeoffset", "timestamptz" }, { "bit", "boolean" }, { "tinyint", "smallint" }, { "uniqueidentifier", "uuid" },
            { "varbinary", "bytea" }, { "binary", "bytea" }, { "image", "bytea" }, { "float", "double precision" },
            { "real", "real" }, { "money", "numeric(19,4)" }, { "smallmoney", "numeric(10,4)" }, { "int", "integer" },
            { "integer", "integer" }, { "bigint", "bigint" }, { "smallint", "smallint" }, { "decimal", "numeric" },
            { "numeric", "numeric" }, { "date", "date" }, { "time", "time" }, { "sql_variant", "text" }, { "xml", "text" },
            { "sysname", "varchar(128)" }, { "rowversion", "bytea" }
        };

        public static bool IsTypeName(string s) { return TypeMap.ContainsKey(s); }

        /// <summary>Everything the rewriting needs from the session.</summary>
        public class Context
        {
            public Func<string, bool, string> ResolveName;   // (name, followedByParen) -> exact catalog name or null
            public Func<string, string> Relation;            // name -> exact table/view name or null
            public List<string> Tables = new List<string>();  // the tables the statement names, for its columns
            public Func<string, string> Variable;            // @name -> placeholder for Npgsql, or null when unknown
            public long LastRowCount;
            public int TranCount;
        }

        /// <summary>Rewrites one statement's tokens into PostgreSQL SQL text.</summary>
        public static string ToPostgres(List<Token> src, Context cx)
        {
            var t = new List<Token>(src);
            if (t.Count > 2 && (t[0].Is("CREATE") || t[0].Is("ALTER")) && t[1].Is("TABLE")) RewriteTableDdl(t);
            DropTableHints(t);
            FixDmlVerbs(t);
            RewriteFunctions(t, cx);
            RewriteTop(t);
            RewriteApply(t);
            NullsOrder(t);
            var aliases = Aliases(t);
            cx.Tables.Clear();
            if (cx.Relation != null)
                foreach (var tok in t)
                    if (tok.Kind == Tk.Word || tok.Kind == Tk.Quoted) { var r = cx.Relation(tok.Text); if (r != null && !cx.Tables.Contains(r)) cx.Tables.Add(r); }
            var sb = new StringBuilder();
            var frames = new Stack<string>();   // function name of each open parenthesis
            for (int i = 0; i < t.Count; i++)
            {
                var tok = t[i];
                var prev = i > 0 ? t[i - 1] : null;
                var next = i + 1 < t.Count ? t[i + 1] : null;
                string text;
                bool inCast = frames.Count > 0 && (frames.Peek() == "CAST" || frames.Peek() == "TRY_CAST");
                switch (tok.Kind)
                {
                    case Tk.Str:
                        text = "'" + tok.Text.Replace("'", "''") + "'";
                        break;
                    case Tk.Num:
                        text = tok.Text.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? "'\\x" + tok.Text.Substring(2) + "'::bytea" : tok.Text;
                        break;
                    case Tk.Var:
                        text = cx.Variable(tok.Text) ?? tok.Text;
                        break;
                    case Tk.SysVar:
                        text = SysVar(tok.Text, cx);
                        break;
                    case Tk.Param:
                        text = tok.Text;
                        break;
                    case Tk.Quoted:
                    case Tk.Word:
                        {
                            bool afterAs = prev != null && prev.Is("AS");
                            if (tok.Kind == Tk.Word && afterAs && inCast || tok.Kind == Tk.Word && prev != null && prev.Kind == Tk.Op && prev.Text == "::")
                            { text = MapType(t, ref i); break; }
                            if (tok.Kind == Tk.Quoted && afterAs && inCast) { text = MapType(t, ref i); break; }
                            // LIKE always becomes ILIKE, so every pattern match is
                            // case-insensitive here; in SQL Server, case sensitivity follows the
                            // column's or database's collation.
                            if (tok.Kind == Tk.Word && (tok.Is("LIKE"))) { text = "ILIKE"; break; }
                            if (tok.Kind == Tk.Word && Keywords.Contains(tok.Text) && !(afterAs && !inCast)) { text = tok.Text; break; }
                            if (tok.Kind == Tk.Word && tok.Text.StartsWith("#")) { text = Quote("tmp_" + tok.Text.TrimStart('#')); break; }
                            bool paren = next != null && next.IsOp("(");
                            bool qualified = prev != null && prev.IsOp(".");
                            string exact = cx.ResolveName(tok.Text, paren), alias;
                            if (exact != null) text = Quote(exact);
                            else if (tok.Kind == Tk.Quoted || afterAs) text = Quote(tok.Text);
                            else if (!paren && aliases.TryGetValue(tok.Text, out alias)) text = Quote(alias);
                            else text = tok.Text;
                            break;
                        }
                    default:
                        text = tok.Text;
                        if (text == "(") frames.Push(prev != null && prev.Kind == Tk.Word ? prev.Upper : "");
                        else if (text == ")" && frames.Count > 0) frames.Pop();
                        break;
                }
                if (sb.Length > 0 && (tok.Space || NeedsSpace(sb[sb.Length - 1], text))) sb.Append(' ');
                sb.Append(text);
            }
            return sb.ToString();
        }

        /// <summary>The aliases a statement gives without brackets (x AS Name, expr Name), so that every use of
        /// them keeps the case SQL Server keeps.</summary>
        static Dictionary<string, string> Aliases(List<Token> t)
        {
            var res = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var frames = new Stack<bool>();
            for (int i = 1; i < t.Count; i++)
            {
                var tok = t[i]; var prev = t[i - 1];
                if (tok.IsOp("(")) { frames.Push(prev.Is("CAST") || prev.Is("TRY_CAST")); continue; }
                if (tok.IsOp(")")) { if (frames.Count > 0) frames.Pop(); continue; }
                if (tok.Kind != Tk.Word || Keywords.Contains(tok.Text) || tok.Text.StartsWith("#")) continue;
                if (i + 1 < t.Count && (t[i + 1].IsOp("(") || t[i + 1].IsOp("."))) continue;
                bool inCast = frames.Count > 0 && frames.Peek();
                bool explicitAlias = prev.Is("AS") && !inCast;
                var next = i + 1 < t.Count ? t[i + 1] : null;
                bool implicitAlias = (prev.IsOp(")") || prev.Is("END") || prev.Kind == Tk.Num || prev.Kind == Tk.Str || prev.Kind == Tk.Quoted || prev.Kind == Tk.Word && !Keywords.Contains(prev.Text))
                    && (next == null || next.IsOp(",") || next.IsOp(")") || next.Is("FROM") || next.Is("WHERE") || next.Is("JOIN") || next.Is("INNER") || next.Is("LEFT") || next.Is("ON") || next.Is("ORDER") || next.Is("GROUP") || next.Is("UNION"));
                if ((explicitAlias || implicitAlias) && !res.ContainsKey(tok.Text)) res[tok.Text] = tok.Text;
            }
            return res;
        }

        static bool NeedsSpace(char last, string text)
        {
            return text.Length > 0 && (char.IsLetterOrDigit(last) || last == '_' || last == '"') && (char.IsLetterOrDigit(text[0]) || text[0] == '"' || text[0] == '_');
        }

        public static string Quote(string name) { return "\"" + name.Replace("\"", "\"\"") + "\""; }

        static string SysVar(string v, Context cx)
        {
            switch (v.ToUpperInvariant())
            {
                case "@@ROWCOUNT": return cx.LastRowCount.ToString();
                // @@IDENTITY gives the same value as SCOPE_IDENTITY() here; in SQL Server,
                // @@IDENTITY also counts identity values that triggers insert in other scopes.
                case "@@IDENTITY": return "dbo.scope_identity()";
                case "@@TRANCOUNT": return cx.TranCount.ToString();
                // @@ERROR is always 0 here; SQL Server gives the error number of the statement
                // just run.
                case "@@ERROR": return "0";
                case "@@SPID": return "pg_backend_pid()";
                case "@@VERSION": return "'Microsoft SQL Server 2008 R2 (SQL Server stand-in on ' || version() || ')'";
                // @@SERVERNAME is always 'localhost' here; SQL Server gives the instance's
                // configured server name.
                case "@@SERVERNAME": return "'localhost'";
                // @@DATEFIRST is fixed at 7 here; in SQL Server it follows SET DATEFIRST and the
                // session language.
                case "@@DATEFIRST": return "7";
                // Any other @@ name becomes NULL here; SQL Server treats an unknown @@ name as an
                // undeclared variable and raises an error.
                default: return "NULL";
            }
        }

        /// <summary>Maps a T-SQL type name (with its length) at t[i] to PostgreSQL; moves i past the length.</summary>
        static string MapType(List<Token> t, ref int i)
        {
            string name = t[i].Text;
            // [dbo].[tinyint] style
            string mapped;
            if (!TypeMap.TryGetValue(name, out mapped)) return Quote(name);
            string args = null;
            if (i + 2 < t.Count && t[i + 1].IsOp("("))
            {
                int j = i + 2;
                var parts = new List<string>();
                while (j < t.Count && !t[j].IsOp(")")) { parts.Add(t[j].Text); j++; }
                args = string.Join("", parts);
                i = j;
            }
            string lname = name.ToLowerInvariant();
            if (args != null && args.Equals("max", StringComparison.OrdinalIgnoreCase)) return lname.Contains("binary") ? "bytea" : "text";
            if (args != null && (lname == "nvarchar" || lname == "varchar" || lname == "nchar" || lname == "char" || lname == "decimal" || lname == "numeric"))
                return mapped + "(" + args + ")";
            // datetime2 and time precision is capped at 6 because PostgreSQL allows no more; SQL
            // Server accepts up to 7. For example, datetime2(7) becomes timestamp(6).
            if (args != null && (lname == "datetime2" || lname == "time")) return mapped + "(" + Math.Min(6, int.Parse(args)) + ")";
            if (lname == "nvarchar" || lname == "varchar") return args == null ? "varchar" : mapped;
            return mapped;
        }

        /// <summary>CREATE TABLE / ALTER TABLE: column types, IDENTITY, CLUSTERED, WITH (...) and ON [filegroup].</summary>
        static void RewriteTableDdl(List<Token> t)
        {
            int depth = 0;
            for (int i = 2; i < t.Count; i++)
            {
                var tok = t[i];
                if (tok.IsOp("(")) { depth++; continue; }
                if (tok.IsOp(")")) { depth--; continue; }
                // ON [PRIMARY] / TEXTIMAGE_ON [PRIMARY]
                if ((tok.Is("ON") || tok.Is("TEXTIMAGE_ON")) && i + 1 < t.Count && (t[i + 1].Kind == Tk.Quoted || t[i + 1].Kind == Tk.Word) && t[i + 1].Text.Equals("PRIMARY", StringComparison.OrdinalIgnoreCase))
                { t.RemoveRange(i, 2); i--; continue; }
                if (tok.Is("WITH") && i + 1 < t.Count && t[i + 1].IsOp("(") && i + 2 < t.Count && (t[i + 2].Is("PAD_INDEX") || t[i + 2].Is("FILLFACTOR") || t[i + 2].Is("STATISTICS_NORECOMPUTE") || t[i + 2].Is("IGNORE_DUP_KEY") || t[i + 2].Is("ALLOW_ROW_LOCKS") || t[i + 2].Is("ALLOW_PAGE_LOCKS") || t[i + 2].Is("DATA_COMPRESSION")))
                { int c = Close(t, i + 1); t.RemoveRange(i, c - i + 1); i--; continue; }
                if (tok.Is("CLUSTERED") || tok.Is("NONCLUSTERED")) { t.RemoveAt(i); i--; continue; }
                if ((tok.Is("ASC") || tok.Is("DESC")) && depth >= 1) { t.RemoveAt(i); i--; continue; }
                if (tok.Is("IDENTITY"))
                {
                    int end = i;
                    if (i + 1 < t.Count && t[i + 1].IsOp("(")) end = Close(t, i + 1);
                    t.RemoveRange(i, end - i + 1);
                    t.InsertRange(i, new[] { new Token(Tk.Word, "GENERATED"), new Token(Tk.Word, "BY"), new Token(Tk.Word, "DEFAULT"), new Token(Tk.Word, "AS"), new Token(Tk.Word, "IDENTITY") });
                    i += 4; continue;
                }
                // a column definition: name then type, right after "(" or "," at depth 1, or after ADD
                var prev = t[i - 1];
                bool colStart = depth == 1 && (prev.IsOp("(") || prev.IsOp(",")) || prev.Is("ADD") || prev.Is("COLUMN") && t[i - 2].Is("ALTER");
                if (colStart && (tok.Kind == Tk.Quoted || tok.Kind == Tk.Word && !tok.Is("CONSTRAINT") && !tok.Is("PRIMARY") && !tok.Is("UNIQUE") && !tok.Is("FOREIGN") && !tok.Is("CHECK"))
                    && i + 1 < t.Count && (t[i + 1].Kind == Tk.Quoted || t[i + 1].Kind == Tk.Word) && IsTypeName(t[i + 1].Text))
                {
                    int j = i + 1;
                    string mapped = MapType(t, ref j);
                    t.RemoveRange(i + 1, j - i);
                    t.Insert(i + 1, new Token(Tk.Param, mapped));
                    i++;
                }
            }
        }

        /// <summary>
        /// Table hints such as NOLOCK or UPDLOCK are removed, so none of the locking or isolation
        /// behaviour they ask for in SQL Server takes place here.
        /// </summary>
        static void DropTableHints(List<Token> t)
        {
            for (int i = 0; i + 2 < t.Count; i++)
            {
                int k = t[i].Is("WITH") ? i + 1 : i;
                if (t[k].IsOp("(") && k + 1 < t.Count && (t[k + 1].Is("NOLOCK") || t[k + 1].Is("READUNCOMMITTED") || t[k + 1].Is("ROWLOCK") || t[k + 1].Is("UPDLOCK") || t[k + 1].Is("HOLDLOCK") || t[k + 1].Is("READPAST") || t[k + 1].Is("TABLOCK") || t[k + 1].Is("TABLOCKX") || t[k + 1].Is("XLOCK") || t[k + 1].Is("PAGLOCK") || t[k + 1].Is("NOEXPAND")))
                {
                    int j = k + 1;
                    while (j < t.Count && !t[j].IsOp(")")) j++;
                    if (k > i || i > 0 && (t[i - 1].Kind == Tk.Word || t[i - 1].Kind == Tk.Quoted))
                        t.RemoveRange(i, j - i + 1);
                }
            }
        }

        /// <summary>INSERT without INTO, DELETE without FROM; three-part names lose the database.</summary>
        static void FixDmlVerbs(List<Token> t)
        {
            for (int i = 0; i + 1 < t.Count; i++)
            {
                if (t[i].Is("INSERT") && !t[i + 1].Is("INTO")) t.Insert(i + 1, new Token(Tk.Word, "INTO"));
                else if (t[i].Is("DELETE") && !t[i + 1].Is("FROM") && (t[i + 1].Kind == Tk.Quoted || t[i + 1].Kind == Tk.Word && !t[i + 1].Is("TOP"))) t.Insert(i + 1, new Token(Tk.Word, "FROM"));
            }
            // db.dbo.name and db..name -> dbo.name
            for (int i = 0; i + 4 < t.Count; i++)
            {
                // The database part of a three-part name is dropped, so db.dbo.T names the current
                // database's dbo.T; SQL Server would address the other database.
                if ((t[i].Kind == Tk.Word || t[i].Kind == Tk.Quoted) && t[i + 1].IsOp(".") && (t[i + 2].Kind == Tk.Word || t[i + 2].Kind == Tk.Quoted) && t[i + 3].IsOp(".") && (t[i + 4].Kind == Tk.Word || t[i + 4].Kind == Tk.Quoted)
                    && (i == 0 || !t[i - 1].IsOp(".")))
                {
                    bool sp = t[i].Space;
                    t.RemoveRange(i, 2);
                    t[i].Space = sp;
                }
                else if ((t[i].Kind == Tk.Word || t[i].Kind == Tk.Quoted) && t[i + 1].IsOp(".") && t[i + 2].IsOp(".") && (i == 0 || !t[i - 1].IsOp(".")))
                {
                    bool sp = t[i].Space;
                    t.RemoveRange(i, 2);
                    t[i] = new Token(Tk.Word, "dbo", sp);
                }
            }
        }

        /// <summary>Finds the index of the parenthesis closing the one at open.</summary>
        public static int Close(List<Token> t, int open)
        {
            int depth = 0;
            for (int i = open; i < t.Count; i++)
            {
                if (t[i].IsOp("(")) depth++;
                else if (t[i].IsOp(")")) { depth--; if (depth == 0) return i; }
            }
            return t.Count - 1;
        }

        /// <summary>Splits the arguments of the call whose parenthesis opens at open.</summary>
        static List<List<Token>> Args(List<Token> t, int open, int close)
        {
            var res = new List<List<Token>> { new List<Token>() };
            int depth = 0;
            for (int i = open + 1; i < close; i++)
            {
                if (t[i].IsOp("(")) depth++;
                else if (t[i].IsOp(")")) depth--;
                if (depth == 0 && t[i].IsOp(",")) { res.Add(new List<Token>()); continue; }
                res[res.Count - 1].Add(t[i]);
            }
            return res;
        }

        static void RewriteFunctions(List<Token> t, Context cx)
        {
            for (int i = t.Count - 2; i >= 0; i--)
            {
                if (t[i].Kind != Tk.Word || !t[i + 1].IsOp("(")) continue;
                if (i > 0 && t[i - 1].IsOp(".") && !(i > 1 && t[i - 2].Is("dbo"))) continue;
                string u = t[i].Upper;
                int close;
                switch (u)
                {
                    case "COUNT":
                        {
                            // COUNT is int in SQL Server, bigint in PostgreSQL
                            if (i > 0 && t[i - 1].IsOp(".")) break;
                            close = Close(t, i + 1);
                            int end = close;
                            if (end + 2 < t.Count && t[end + 1].Is("OVER") && t[end + 2].IsOp("(")) end = Close(t, end + 2);
                            var inner = t.GetRange(i, end - i + 1);
                            inner[0] = new Token(Tk.Word, "count", false);
                            var repl = new List<Token> { new Token(Tk.Word, "CAST", t[i].Space), new Token(Tk.Op, "(") };
                            repl.AddRange(inner);
                            repl.Add(new Token(Tk.Word, "AS")); repl.Add(new Token(Tk.Word, "integer")); repl.Add(new Token(Tk.Op, ")"));
                            t.RemoveRange(i, end - i + 1);
                            t.InsertRange(i, repl);
                            break;
                        }
                    case "ISNULL":
                        t[i] = new Token(Tk.Word, "COALESCE", t[i].Space);
                        break;
                    case "CHAR": case "NCHAR":
                        if (i > 0 && (t[i - 1].Is("AS") || t[i - 1].IsOp("::"))) break;
                        t[i] = new Token(Tk.Word, "chr", t[i].Space);
                        break;
                    case "DATEPART": case "DATEADD": case "DATEDIFF": case "DATENAME":
                        if (i + 2 < t.Count && (t[i + 2].Kind == Tk.Word || t[i + 2].Kind == Tk.Quoted) && i + 3 < t.Count && t[i + 3].IsOp(","))
                            t[i + 2] = new Token(Tk.Str, t[i + 2].Text.ToLowerInvariant(), t[i + 2].Space);
                        t[i] = new Token(Tk.Word, "dbo." + u.ToLowerInvariant(), t[i].Space);
                        break;
                    case "CONVERT": case "TRY_CONVERT":
                        {
                            close = Close(t, i + 1);
                            var a = Args(t, i + 1, close);
                            if (a.Count < 2) break;
                            var repl = new List<Token>();
                            string type = a[0].Count > 0 ? a[0][0].Text.ToLowerInvariant() : "";
                            bool toString = type.Contains("char") || type.Contains("text");
                            if (a.Count >= 3 && toString)
                            {
                                repl.Add(new Token(Tk.Word, "CAST", t[i].Space)); repl.Add(new Token(Tk.Op, "("));
                                repl.Add(new Token(Tk.Word, "dbo.__convert_style")); repl.Add(new Token(Tk.Op, "("));
                                repl.AddRange(a[1]); repl.Add(new Token(Tk.Op, ",")); repl.AddRange(a[2]); repl.Add(new Token(Tk.Op, ")"));
                            }
                            else
                            {
                                // For a target type that is not a string type, the style argument
                                // of CONVERT is dropped. SQL Server uses that style to read
                                // strings into dates and other types.
                                repl.Add(new Token(Tk.Word, "CAST", t[i].Space)); repl.Add(new Token(Tk.Op, "("));
                                repl.AddRange(a[1]);
                            }
                            repl.Add(new Token(Tk.Word, "AS")); repl.AddRange(a[0]); repl.Add(new Token(Tk.Op, ")"));
                            t.RemoveRange(i, close - i + 1);
                            t.InsertRange(i, repl);
                            break;
                        }
                    case "IIF":
                        {
                            close = Close(t, i + 1);
                            var a = Args(t, i + 1, close);
                            if (a.Count != 3) break;
                            var repl = new List<Token> { new Token(Tk.Word, "CASE", t[i].Space), new Token(Tk.Word, "WHEN") };
                            repl.AddRange(a[0]); repl.Add(new Token(Tk.Word, "THEN")); repl.AddRange(a[1]);
                            repl.Add(new Token(Tk.Word, "ELSE")); repl.AddRange(a[2]); repl.Add(new Token(Tk.Word, "END"));
                            t.RemoveRange(i, close - i + 1);
                            t.InsertRange(i, repl);
                            break;
                        }
                    // IDENT_CURRENT('table') loses its argument and gives the session's last
                    // identity value; SQL Server returns the last identity generated for that
                    // table in any session or scope.
                    case "SCOPE_IDENTITY": case "IDENT_CURRENT":
                        close = Close(t, i + 1);
                        t.RemoveRange(i, close - i + 1);
                        t.Insert(i, new Token(Tk.Word, "dbo.scope_identity()", true));
                        break;
                    // DB_NAME(id) loses its argument and always names the current database; SQL
                    // Server returns the name of the database with that id.
                    case "DB_NAME":
                        close = Close(t, i + 1);
                        t.RemoveRange(i, close - i + 1);
                        t.Insert(i, new Token(Tk.Word, "current_database()", true));
                        break;
                    case "OBJECT_ID":
                        t[i] = new Token(Tk.Word, "to_regclass", t[i].Space);
                        break;
                }
            }
        }

        /// <summary>SELECT [DISTINCT] TOP (n) [PERCENT] ... -> SELECT [DISTINCT] ... LIMIT n at the end of that query.</summary>
        static void RewriteTop(List<Token> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!t[i].Is("TOP")) continue;
                int k = i - 1;
                if (k >= 0 && (t[k].Is("DISTINCT") || t[k].Is("ALL"))) k--;
                // TOP in UPDATE, DELETE or INSERT raises error 40000 here; SQL Server supports TOP
                // (n) in these statements.
                if (k >= 0 && (t[k].Is("UPDATE") || t[k].Is("DELETE") || t[k].Is("INSERT")))
                    throw new SqlError(40000, t[k].Upper + " TOP (n) is not supported by the SQL Server stand-in.");
                if (k < 0 || !t[k].Is("SELECT")) continue;
                List<Token> n;
                int end;
                if (i + 1 < t.Count && t[i + 1].IsOp("(")) { end = Close(t, i + 1); n = t.GetRange(i + 1, end - i); }
                else { end = i + 1; n = new List<Token> { t[i + 1] }; }
                int removeEnd = end;
                // With PERCENT, the limit is discarded and every row is returned; SQL Server
                // returns only that percentage of the rows.
                if (removeEnd + 1 < t.Count && t[removeEnd + 1].Is("PERCENT")) { removeEnd++; n = null; }
                // WITH TIES is removed, so rows that tie with the last row are cut off by LIMIT;
                // SQL Server would include them.
                if (removeEnd + 2 < t.Count && t[removeEnd + 1].Is("WITH") && t[removeEnd + 2].Is("TIES")) removeEnd += 2;
                t.RemoveRange(i, removeEnd - i + 1);
                if (n == null) continue;
                // the end of this query: the closing parenthesis of its level, a set operator or the end
                int depth = 0, j = i;
                for (; j < t.Count; j++)
                {
                    if (t[j].IsOp("(")) depth++;
                    else if (t[j].IsOp(")")) { if (depth == 0) break; depth--; }
                    else if (depth == 0 && (t[j].Is("UNION") || t[j].Is("EXCEPT") || t[j].Is("INTERSECT") || t[j].IsOp(";"))) break;
                }
                var ins = new List<Token> { new Token(Tk.Word, "LIMIT") };
                ins.AddRange(n);
                ins[1] = new Token(ins[1].Kind, ins[1].Text, true);
                t.InsertRange(j, ins);
            }
        }

        /// <summary>SQL Server sorts NULL as the lowest value, PostgreSQL as the highest: each ORDER BY item gets
        /// NULLS FIRST (ascending) or NULLS LAST (descending).</summary>
        static void NullsOrder(List<Token> t)
        {
            for (int i = 0; i + 1 < t.Count; i++)
            {
                if (!t[i].Is("ORDER") || !t[i + 1].Is("BY")) continue;
                int depth = 0, j = i + 2;
                for (; j <= t.Count; j++)
                {
                    bool end = j == t.Count;
                    if (!end)
                    {
                        var k = t[j];
                        if (k.IsOp("(")) { depth++; continue; }
                        if (k.IsOp(")")) { if (depth > 0) { depth--; continue; } end = true; }
                        else if (depth == 0 && (k.Is("LIMIT") || k.Is("OFFSET") || k.Is("FETCH") || k.Is("FOR") || k.Is("UNION") || k.Is("EXCEPT")
                            || k.Is("INTERSECT") || k.Is("ROWS") || k.Is("RANGE") || k.IsOp(";"))) end = true;
                        else if (!(depth == 0 && k.IsOp(","))) continue;
                    }
                    // t[j] ends an item
                    if (!(j >= 2 && t[j - 2].Is("NULLS")))
                    {
                        bool desc = t[j - 1].Is("DESC");
                        t.InsertRange(j, new[] { new Token(Tk.Word, "NULLS"), new Token(Tk.Word, desc ? "LAST" : "FIRST") });
                        j += 2;
                    }
                    if (end) break;
                }
                i = j;
            }
        }

        /// <summary>CROSS APPLY x -> CROSS JOIN LATERAL x; OUTER APPLY x AS a -> LEFT JOIN LATERAL x AS a ON true.</summary>
        static void RewriteApply(List<Token> t)
        {
            for (int i = 0; i + 1 < t.Count; i++)
            {
                if (!t[i + 1].Is("APPLY")) continue;
                bool outer = t[i].Is("OUTER");
                if (!outer && !t[i].Is("CROSS")) continue;
                bool sp = t[i].Space;
                t[i] = new Token(Tk.Word, outer ? "LEFT" : "CROSS", sp);
                t[i + 1] = new Token(Tk.Word, "JOIN");
                t.Insert(i + 2, new Token(Tk.Word, "LATERAL"));
                // find the end of the applied item: a parenthesised query or a function call, then an alias
                int j = i + 3;
                while (j < t.Count && !t[j].IsOp("(")) j++;
                if (j >= t.Count) continue;
                j = Close(t, j) + 1;
                if (j < t.Count && t[j].Is("AS")) j++;
                if (j < t.Count && (t[j].Kind == Tk.Word && !Keywords.Contains(t[j].Text) || t[j].Kind == Tk.Quoted)) j++;
                if (j < t.Count && t[j].IsOp("(")) j = Close(t, j) + 1;   // column alias list
                if (outer) { t.Insert(j, new Token(Tk.Word, "ON")); t.Insert(j + 1, new Token(Tk.Word, "true")); }
            }
        }
    }
}
