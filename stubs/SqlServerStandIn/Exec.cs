// SQL Server stand-in: runs T-SQL statements on PostgreSQL and sends their results as TDS tokens.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;
using Npgsql;
using NpgsqlTypes;

namespace SqlServerStandIn
{
    partial class Session
    {
        // ------------------------------------------------------------------ batches

        void RunBatch(string sql)
        {
            var stmts = TSql.Parse(TSql.Tokenize(sql));
            RunList(stmts);
        }

        void RunList(List<TSql.Stmt> list)
        {
            foreach (var s in list)
            {
                if (returned) return;
                RunStmt(s);
            }
        }

        void RunStmt(TSql.Stmt s)
        {
            switch (s.Kind)
            {
                case "block": RunList(s.Body); return;
                case "if":
                    if (Condition(s.Tokens)) RunList(s.Body);
                    else if (s.Else != null) RunList(s.Else);
                    return;
                case "while":
                    while (!returned && Condition(s.Tokens)) RunList(s.Body);
                    return;
                case "try":
                    try { RunList(s.Body); }
                    catch (SqlError e)
                    {
                        // The caught number and message are kept as PostgreSQL session settings
                        // (is_local false). They outlast the CATCH body and any transaction until
                        // the next caught error replaces them, whereas SQL Server makes a caught
                        // error visible only inside its CATCH block. Only SqlError reaches this
                        // CATCH list.
                        Exec("select set_config('tds.error_message', @m, false), set_config('tds.error_number', @n, false)",
                            new NpgsqlParameter("m", e.Message), new NpgsqlParameter("n", e.Number.ToString()));
                        RunList(s.Else);
                    }
                    return;
                default: RunSimple(s.Tokens); return;
            }
        }

        bool Condition(List<Token> cond)
        {
            var ps = new List<NpgsqlParameter>();
            string sql = "SELECT CASE WHEN " + Rewrite(cond, ps) + " THEN 1 ELSE 0 END";
            var v = Scalar(sql, ps);
            return Convert.ToInt32(v) == 1;
        }

        string Rewrite(List<Token> toks, List<NpgsqlParameter> ps)
        {
            catalog.EnsureFresh(pg);
            TSql.Context cx = null;
            cx = new TSql.Context
            {
                ResolveName = (n, paren) => catalog.Resolve(n, paren, cx.Tables),
                Relation = n => catalog.Relation(n),
                LastRowCount = lastRowCount,
                TranCount = tranCount,
                Variable = n =>
                {
                    Var v;
                    if (!vars.TryGetValue(n, out v)) return null;
                    string ph = "tdsp" + ps.Count;
                    ps.Add(ToParameter(ph, v));
                    return "@" + ph;
                }
            };
            return TSql.ToPostgres(toks, cx);
        }

        bool stringsTyped;   // set per statement on retry

        NpgsqlParameter ToParameter(string name, Var v)
        {
            object val = v.Value ?? DBNull.Value;
            var p = new NpgsqlParameter(name, val);
            if (val is string || val is Guid || val is char)
            {
                if (val is Guid) p.Value = val.ToString();
                p.NpgsqlDbType = stringsTyped ? NpgsqlDbType.Text : NpgsqlDbType.Unknown;
            }
            else if (val is DBNull)
            {
                var t = v.Type;
                p.NpgsqlDbType = NpgsqlDbType.Unknown;
                if (v.PgType != null) p.NpgsqlDbType = PgTypeOf(v.PgType);
                else if (t != null) switch (t.Code)
                    {
                        case TdsType.IntN: p.NpgsqlDbType = t.MaxLength == 8 ? NpgsqlDbType.Bigint : t.MaxLength == 4 ? NpgsqlDbType.Integer : NpgsqlDbType.Smallint; break;
                        case TdsType.Int4: p.NpgsqlDbType = NpgsqlDbType.Integer; break;
                        case TdsType.Int8: p.NpgsqlDbType = NpgsqlDbType.Bigint; break;
                        case TdsType.BitN: case TdsType.Bit: p.NpgsqlDbType = NpgsqlDbType.Boolean; break;
                        case TdsType.DecimalN: case TdsType.NumericN: case TdsType.MoneyN: p.NpgsqlDbType = NpgsqlDbType.Numeric; break;
                        case TdsType.FltN: p.NpgsqlDbType = NpgsqlDbType.Double; break;
                        case TdsType.DateTimeN: case TdsType.DateTime2N: case TdsType.DateTime: p.NpgsqlDbType = NpgsqlDbType.Timestamp; break;
                        case TdsType.DateN: p.NpgsqlDbType = NpgsqlDbType.Date; break;
                        case TdsType.TimeN: p.NpgsqlDbType = NpgsqlDbType.Time; break;
                        case TdsType.BigVarBin: case TdsType.BigBinary: case TdsType.Image: p.NpgsqlDbType = NpgsqlDbType.Bytea; break;
                        default: p.NpgsqlDbType = stringsTyped ? NpgsqlDbType.Text : NpgsqlDbType.Unknown; break;
                    }
            }
            else if (val is byte || val is short) { p.Value = Convert.ToInt16(val); p.NpgsqlDbType = NpgsqlDbType.Smallint; }
            else if (val is int) p.NpgsqlDbType = NpgsqlDbType.Integer;
            else if (val is long) p.NpgsqlDbType = NpgsqlDbType.Bigint;
            else if (val is bool) p.NpgsqlDbType = NpgsqlDbType.Boolean;
            else if (val is decimal) p.NpgsqlDbType = NpgsqlDbType.Numeric;
            else if (val is double) p.NpgsqlDbType = NpgsqlDbType.Double;
            else if (val is float) p.NpgsqlDbType = NpgsqlDbType.Real;
            else if (val is DateTime) p.NpgsqlDbType = v.Type != null && v.Type.Code == TdsType.DateN ? NpgsqlDbType.Date : NpgsqlDbType.Timestamp;
            else if (val is TimeSpan) p.NpgsqlDbType = NpgsqlDbType.Time;
            else if (val is DateTimeOffset) { p.Value = ((DateTimeOffset)val).UtcDateTime; p.NpgsqlDbType = NpgsqlDbType.TimestampTz; }
            else if (val is byte[]) p.NpgsqlDbType = NpgsqlDbType.Bytea;
            return p;
        }

        static NpgsqlDbType PgTypeOf(string pgType)
        {
            string t = pgType.ToLowerInvariant();
            if (t.StartsWith("int") || t == "integer") return NpgsqlDbType.Integer;
            if (t.StartsWith("bigint")) return NpgsqlDbType.Bigint;
            if (t.StartsWith("smallint")) return NpgsqlDbType.Smallint;
            if (t.StartsWith("bool")) return NpgsqlDbType.Boolean;
            if (t.StartsWith("numeric")) return NpgsqlDbType.Numeric;
            if (t.StartsWith("double")) return NpgsqlDbType.Double;
            if (t.StartsWith("real")) return NpgsqlDbType.Real;
            if (t.StartsWith("timestamp")) return NpgsqlDbType.Timestamp;
            if (t == "date") return NpgsqlDbType.Date;
            if (t.StartsWith("time")) return NpgsqlDbType.Time;
            if (t == "uuid") return NpgsqlDbType.Uuid;
            if (t == "bytea") return NpgsqlDbType.Bytea;
            return NpgsqlDbType.Unknown;
        }

        // ------------------------------------------------------------------ simple statements

        void RunSimple(List<Token> t)
        {
            if (t.Count == 0) return;
            string lead = t[0].Upper;
            switch (lead)
            {
                case "SET": RunSet(t); return;
                case "DECLARE": RunDeclare(t); return;
                // USE and PRINT have no effect: the database stays the one chosen at login and no
                // message is sent, whereas SQL Server switches database for USE and sends PRINT
                // text to the client.
                case "USE": return;
                case "PRINT": return;
                case "GO": return;
                case "BEGIN":
                    if (t.Count > 1 && t[1].Is("DISTRIBUTED")) throw new SqlError(8501, "Distributed transactions are not supported by the SQL Server stand-in.");
                    BeginTran(); Done(0, 0, false); return;
                case "COMMIT": CommitTran(false); Done(0, 0, false); return;
                case "ROLLBACK":
                    {
                        string sp = t.Count > 2 && (t[1].Is("TRAN") || t[1].Is("TRANSACTION")) ? t[2].Text : null;
                        RollbackTran(sp); Done(0, 0, false); return;
                    }
                case "SAVE":
                    if (tx == null) throw new SqlError(628, "Cannot issue SAVE TRANSACTION when there is no active transaction.");
                    // With no name the savepoint is called s, and a name given as a @variable is
                    // quoted as written rather than replaced by its value; SQL Server requires a
                    // name and reads a variable's value.
                    Exec("SAVEPOINT " + TSql.Quote(t.Count > 2 ? t[2].Text : "s"));
                    return;
                case "RETURN":
                    if (t.Count > 1)
                    {
                        var ps = new List<NpgsqlParameter>();
                        returnStatus = Convert.ToInt32(Scalar("SELECT " + Rewrite(t.Skip(1).ToList(), ps), ps));
                    }
                    returned = true;
                    return;
                case "RAISERROR":
                    {
                        var ps = new List<NpgsqlParameter>();
                        int close = TSql.Close(t, 1);
                        var args = t.GetRange(2, close - 2);
                        int comma = args.FindIndex(x => x.IsOp(","));
                        // Only the first argument is evaluated; severity, state and substitution
                        // arguments are ignored, so %d or %s stay in the text. Every RAISERROR is
                        // thrown as error 50000, whereas SQL Server fills in the arguments, looks
                        // up a numeric message id, and at severity 10 or lower only sends an
                        // informational message and goes on.
                        var msg = Scalar("SELECT CAST(" + Rewrite(comma < 0 ? args : args.Take(comma).ToList(), ps) + " AS text)", ps);
                        throw new SqlError(50000, Convert.ToString(msg));
                    }
                case "EXEC":
                case "EXECUTE":
                    RunExec(t); return;
                case "CREATE":
                case "ALTER":
                    if (t.Count > 2 && (t[1].Is("PROCEDURE") || t[1].Is("PROC")))
                    {
                        string pname = ProcName(string.Join("", t.Skip(2).TakeWhile(x => x.Kind == Tk.Word || x.Kind == Tk.Quoted || x.IsOp(".")).Select(x => x.Kind == Tk.Quoted ? "[" + x.Text + "]" : x.Text)));
                        if (lead == "CREATE" && Guarded(() => FindProcedure(pname)) != null)
                            throw new SqlError(2714, "There is already an object named '" + pname + "' in the database.");
                        throw new SqlError(40000, "CREATE/ALTER PROCEDURE is not supported by the SQL Server stand-in: procedures are PostgreSQL functions in 010_IxnerixDataAccessLayer/Database.");
                    }
                    break;
                case "SELECT":
                    if (IsAssignmentSelect(t)) { RunAssignmentSelect(t); return; }
                    break;
            }
            // This applies wherever the statement stands in the batch, whereas SQL Server allows
            // EXEC to be left out only for the first statement of a batch.
            if (t[0].Kind == Tk.Quoted || t[0].Kind == Tk.Word && !ImpliedStatement.Contains(lead))
            {
                // a batch may start with a procedure name alone: EXEC is implied
                var exec = new List<Token> { new Token(Tk.Word, "EXEC") };
                exec.AddRange(t);
                RunExec(exec);
                return;
            }
            ushort cmd = lead == "SELECT" || lead == "WITH" ? TdsWriter.CmdSelect : lead == "INSERT" ? TdsWriter.CmdInsert
                : lead == "UPDATE" ? TdsWriter.CmdUpdate : lead == "DELETE" ? TdsWriter.CmdDelete : (ushort)0;
            RunOnPostgres(t, cmd);
            if (lead == "CREATE" || lead == "ALTER" || lead == "DROP") catalog.Invalidate();
        }

        static readonly HashSet<string> ImpliedStatement = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
            "SELECT", "INSERT", "UPDATE", "DELETE", "WITH", "CREATE", "ALTER", "DROP", "TRUNCATE", "MERGE", "GRANT", "REVOKE", "VALUES", "TABLE" };

        void RunSet(List<Token> t)
        {
            if (t.Count < 2) return;
            if (t[1].Kind == Tk.Var)
            {
                // SET @v = expr
                int eq = t.FindIndex(x => x.IsOp("="));
                var ps = new List<NpgsqlParameter>();
                var v = GetVar(t[1].Text);
                v.Value = Scalar("SELECT " + CastTo(Rewrite(t.Skip(eq + 1).ToList(), ps), v.PgType), ps);
                return;
            }
            if (t[1].Is("NOCOUNT")) { nocount = t.Count > 2 && t[2].Is("ON"); return; }
            // SET ANSI_*, QUOTED_IDENTIFIER, TRANSACTION ISOLATION LEVEL, DATEFORMAT, XACT_ABORT, ... : no effect here
        }

        static string CastTo(string expr, string pgType)
        {
            return pgType == null ? expr : "CAST(" + expr + " AS " + pgType + ")";
        }

        Var GetVar(string name)
        {
            Var v;
            if (!vars.TryGetValue(name, out v)) throw new SqlError(137, "Must declare the scalar variable \"" + name + "\".");
            return v;
        }

        void RunDeclare(List<Token> t)
        {
            // DECLARE @a type [= expr], @b type ...
            int i = 1;
            while (i < t.Count)
            {
                if (t[i].Kind != Tk.Var) { i++; continue; }
                var v = new Var { Name = t[i].Text };
                i++;
                if (i < t.Count && t[i].Is("AS")) i++;
                int start = i, depth = 0;
                while (i < t.Count && !(depth == 0 && (t[i].IsOp(",") || t[i].IsOp("="))))
                {
                    if (t[i].IsOp("(")) depth++; else if (t[i].IsOp(")")) depth--;
                    i++;
                }
                var typeToks = t.GetRange(start, i - start);
                if (typeToks.Count > 0 && typeToks[0].Is("TABLE")) throw new SqlError(40000, "Table variables are not supported by the SQL Server stand-in.");
                v.PgType = typeToks.Count == 0 ? null : TypeText(typeToks);
                vars[v.Name] = v;
                if (i < t.Count && t[i].IsOp("="))
                {
                    i++;
                    start = i; depth = 0;
                    while (i < t.Count && !(depth == 0 && t[i].IsOp(",")))
                    {
                        if (t[i].IsOp("(")) depth++; else if (t[i].IsOp(")")) depth--;
                        i++;
                    }
                    var ps = new List<NpgsqlParameter>();
                    v.Value = Scalar("SELECT " + CastTo(Rewrite(t.GetRange(start, i - start), ps), v.PgType), ps);
                }
            }
        }

        static string TypeText(List<Token> typeToks)
        {
            var cast = new List<Token> { new Token(Tk.Word, "CAST"), new Token(Tk.Op, "("), new Token(Tk.Word, "NULL"), new Token(Tk.Word, "AS") };
            cast.AddRange(typeToks);
            cast.Add(new Token(Tk.Op, ")"));
            string s = TSql.ToPostgres(cast, new TSql.Context { ResolveName = (a, b) => null, Variable = a => null });
            int asIdx = s.IndexOf(" AS ", StringComparison.Ordinal);
            return s.Substring(asIdx + 4, s.Length - asIdx - 5).Trim();
        }

        static bool IsAssignmentSelect(List<Token> t)
        {
            int i = 1;
            // SQL Server allows assignments after TOP or DISTINCT (SELECT TOP 1 @a = x ...), but
            // such a statement is not recognised here as an assignment.
            if (i < t.Count && (t[i].Is("TOP") || t[i].Is("DISTINCT"))) return false;
            return i + 1 < t.Count && t[i].Kind == Tk.Var && t[i + 1].IsOp("=");
        }

        void RunAssignmentSelect(List<Token> t)
        {
            // SELECT @a = expr, @b = expr FROM ... -> SELECT expr, expr FROM ..., then assign the last row's values
            var targets = new List<Var>();
            var sel = new List<Token> { t[0] };
            int depth = 0;
            for (int i = 1; i < t.Count; i++)
            {
                var tok = t[i];
                if (tok.IsOp("(")) depth++; else if (tok.IsOp(")")) depth--;
                if (depth == 0 && tok.Kind == Tk.Var && i + 1 < t.Count && t[i + 1].IsOp("=") && (t[i - 1] == t[0] || t[i - 1].IsOp(",")))
                {
                    targets.Add(GetVar(tok.Text));
                    i++;
                    continue;
                }
                sel.Add(tok);
            }
            var ps = new List<NpgsqlParameter>();
            string sql = Rewrite(sel, ps);
            using (var c = Command(sql, ps))
            using (var r = c.ExecuteReader())
            {
                long n = 0;
                while (r.Read())
                {
                    n++;
                    for (int k = 0; k < targets.Count && k < r.FieldCount; k++) targets[k].Value = r.IsDBNull(k) ? null : r.GetValue(k);
                }
                lastRowCount = n;
            }
        }

        // ------------------------------------------------------------------ running SQL on PostgreSQL

        NpgsqlCommand Command(string sql, List<NpgsqlParameter> ps)
        {
            var c = new NpgsqlCommand(sql, pg, tx);
            // a copy of each: a statement run again (after a lost connection) would find them in the first command's collection
            if (ps != null) foreach (var p in ps) c.Parameters.Add(p.Clone());
            return c;
        }

        void Exec(string sql, params NpgsqlParameter[] ps)
        {
            using (var c = Command(sql, ps.ToList())) c.ExecuteNonQuery();
        }

        object Scalar(string sql, List<NpgsqlParameter> ps)
        {
            return Guarded(() =>
            {
                using (var c = Command(sql, ps))
                {
                    var v = c.ExecuteScalar();
                    return v is DBNull ? null : v;
                }
            });
        }

        /// <summary>Runs an action on PostgreSQL as one SQL Server statement: inside a transaction a failure rolls
        /// back only this statement (a savepoint), and PostgreSQL errors become SQL Server errors.</summary>
        T Guarded<T>(Func<T> action, bool retried = false)
        {
            bool sp = tx != null;
            if (sp) Exec("SAVEPOINT tds_stmt");
            try
            {
                var res = action();
                if (sp) Exec("RELEASE SAVEPOINT tds_stmt");
                return res;
            }
            catch (NpgsqlException) when (!retried && tx == null && (pg.FullState & ConnectionState.Broken) != 0)
            {
                // PostgreSQL restarted or the database was made anew: connect again and run the statement once more
                Program.LogAlways("PostgreSQL connection lost, connecting again");
                pg.Dispose();
                OpenPostgres();
                return Guarded(action, true);
            }
            catch (PostgresException e)
            {
                if (sp) { try { Exec("ROLLBACK TO SAVEPOINT tds_stmt"); Exec("RELEASE SAVEPOINT tds_stmt"); } catch { } }
                if (e.SqlState == "42P01" || e.SqlState == "42703" || e.SqlState == "42883") catalog.Invalidate();
                throw Translate(e);
            }
            catch (NpgsqlException e)
            {
                throw new SqlError(40000, e.Message);
            }
        }

        string ConstraintKind(string name)
        {
            try
            {
                using (var c = new NpgsqlCommand("select contype::text from pg_constraint where conname = @n limit 1", pg, tx))
                {
                    c.Parameters.AddWithValue("n", name ?? "");
                    return c.ExecuteScalar() as string;
                }
            }
            catch { return null; }
        }

        SqlError Translate(PostgresException e)
        {
            Program.LogAlways("postgres " + e.SqlState + ": " + e.MessageText + (e.Statement != null ? " in: " + e.Statement.SQL : ""));
            switch (e.SqlState)
            {
                case "23505":
                    {
                        // a PRIMARY KEY or UNIQUE constraint gives 2627, a unique index alone 2601, as in SQL Server
                        string kind = ConstraintKind(e.ConstraintName);
                        return kind == "p" || kind == "u"
                            ? new SqlError(2627, "Violation of " + (kind == "p" ? "PRIMARY KEY" : "UNIQUE KEY") + " constraint '" + e.ConstraintName + "'. Cannot insert duplicate key in object 'dbo." + e.TableName + "'. " + e.Detail, 14)
                            : new SqlError(2601, "Cannot insert duplicate key row in object 'dbo." + e.TableName + "' with unique index '" + e.ConstraintName + "'. " + e.Detail, 14);
                    }
                case "23503": return new SqlError(547, "The statement conflicted with the FOREIGN KEY constraint \"" + e.ConstraintName + "\". The conflict occurred in table \"dbo." + e.TableName + "\". " + e.Detail);
                case "23502": return new SqlError(515, "Cannot insert the value NULL into column '" + e.ColumnName + "', table 'dbo." + e.TableName + "'; column does not allow nulls. INSERT fails.");
                case "23514": return new SqlError(547, "The statement conflicted with the CHECK constraint \"" + e.ConstraintName + "\". " + e.MessageText);
                case "22012": return new SqlError(8134, "Divide by zero error encountered.");
                case "22P02": case "22007": case "22008": return new SqlError(245, "Conversion failed: " + e.MessageText);
                case "42P01": return new SqlError(208, "Invalid object name '" + QuotedPart(e.MessageText) + "'.");
                case "42703": return new SqlError(207, "Invalid column name '" + QuotedPart(e.MessageText) + "'.");
                case "42883": return new SqlError(2812, e.MessageText);
                case "40P01": return new SqlError(1205, "Transaction was deadlocked: " + e.MessageText, 13);
                case "22001": return new SqlError(8152, "String or binary data would be truncated.");
                case "42P07": return new SqlError(2714, "There is already an object named '" + QuotedPart(e.MessageText) + "' in the database.");
                // Any other PostgreSQL error comes out as 50000 with its state appended. For
                // example, a syntax error (42601) gives 50000 here where SQL Server gives 102, so
                // callers testing specific numbers do not see them.
                default: return new SqlError(50000, e.MessageText + " (PostgreSQL " + e.SqlState + ")");
            }
        }

        static string QuotedPart(string msg)
        {
            int a = msg.IndexOf('"'), b = a < 0 ? -1 : msg.IndexOf('"', a + 1);
            if (b > a) return msg.Substring(a + 1, b - a - 1);
            var m = System.Text.RegularExpressions.Regex.Match(msg, @"^\w+ (\S+) ");
            return m.Success ? m.Groups[1].Value : msg;
        }

        static bool RetryTyped(PostgresException e)
        {
            return e.SqlState == "42P18" || e.SqlState == "42725" || e.SqlState == "42804";
        }

        void RunOnPostgres(List<Token> t, ushort cmd)
        {
            var ps = new List<NpgsqlParameter>();
            stringsTyped = false;
            string sql = Rewrite(t, ps);
            Program.Log("pg: " + sql);
            try
            {
                RunSql(sql, ps, cmd);
            }
            catch (SqlError) when (lastPgError != null && RetryTyped(lastPgError) && ps.Any(p => p.NpgsqlDbType == NpgsqlDbType.Unknown))
            {
                stringsTyped = true;
                ps = new List<NpgsqlParameter>();
                sql = Rewrite(t, ps);
                stringsTyped = false;
                RunSql(sql, ps, cmd);
            }
        }

        PostgresException lastPgError;

        void RunSql(string sql, List<NpgsqlParameter> ps, ushort cmd, HashSet<string> tinyNames = null)
        {
            lastPgError = null;
            Guarded(() =>
            {
                try
                {
                    using (var c = Command(sql, ps))
                    using (var r = c.ExecuteReader())
                    {
                        bool any = false;
                        do
                        {
                            if (r.FieldCount > 0)
                            {
                                long n = SendResultSet(r, tinyNames);
                                lastRowCount = n;
                                Done(TdsWriter.CmdSelect, n, true);
                                any = true;
                            }
                        } while (r.NextResult());
                        if (!any)
                        {
                            lastRowCount = Math.Max(0, r.RecordsAffected);
                            Done(cmd, lastRowCount, cmd != 0);
                        }
                    }
                }
                catch (PostgresException e) { lastPgError = e; throw; }
                return 0;
            });
        }

        void Done(ushort cmd, long count, bool withCount)
        {
            ushort status = TdsWriter.DoneMore;
            if (withCount && !nocount) status |= TdsWriter.DoneCount;
            w.Done(inProc ? TdsWriter.DoneInProc : TdsWriter.DoneToken, status, cmd, count);
        }

        // ------------------------------------------------------------------ result sets

        static FieldInfo rowDescriptionField;
        static PropertyInfo tableOidProp, attnumProp;

        /// <summary>The table OID and column number of each field (to find columns declared as dbo.tinyint).</summary>
        static List<KeyValuePair<uint, short>> FieldSources(NpgsqlDataReader r)
        {
            var res = new List<KeyValuePair<uint, short>>();
            try
            {
                if (rowDescriptionField == null) rowDescriptionField = typeof(NpgsqlDataReader).GetField("RowDescription", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
                var desc = rowDescriptionField.GetValue(r);
                var item = desc.GetType().GetProperty("Item", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                for (int i = 0; i < r.FieldCount; i++)
                {
                    var f = item.GetValue(desc, new object[] { i });
                    if (tableOidProp == null)
                    {
                        tableOidProp = f.GetType().GetProperty("TableOID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                        attnumProp = f.GetType().GetProperty("ColumnAttributeNumber", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                    }
                    res.Add(new KeyValuePair<uint, short>((uint)tableOidProp.GetValue(f), (short)attnumProp.GetValue(f)));
                }
            }
            catch { res.Clear(); }
            return res;
        }

        long SendResultSet(NpgsqlDataReader r, HashSet<string> tinyNames = null)
        {
            int n = r.FieldCount;
            var rows = new List<object[]>();
            while (r.Read())
            {
                var row = new object[n];
                for (int i = 0; i < n; i++)
                {
                    if (r.IsDBNull(i)) continue;
                    try { row[i] = r.GetValue(i); }
                    catch (Exception) { try { row[i] = r.GetFieldValue<string>(i); } catch { row[i] = null; } }
                }
                rows.Add(row);
            }
            var sources = FieldSources(r);
            var cols = new List<Column>();
            for (int i = 0; i < n; i++)
            {
                string name = r.GetName(i);
                // PostgreSQL names a computed column without an alias ?column?, while SQL Server
                // sends such a column with no name.
                if (name == "?column?") name = "";
                bool tiny = sources.Count == n && sources[i].Key != 0 && catalog.IsTinyInt(sources[i].Key, sources[i].Value)
                    || tinyNames != null && tinyNames.Contains(name);
                cols.Add(new Column { Name = name, Type = ColumnType(System.Text.RegularExpressions.Regex.Replace(r.GetDataTypeName(i), @"\([^)]*\)", ""), tiny, rows, i) });
            }
            SendRows(cols, rows);
            return rows.Count;
        }

        void SendRows(List<Column> cols, List<object[]> rows)
        {
            w.ColMetadata(cols);
            foreach (var row in rows) w.Row(cols, row);
        }

        public static TdsType ColumnType(string pgType, bool tiny, List<object[]> rows, int i)
        {
            switch (pgType)
            {
                case "integer": return TdsType.Int(4);
                case "bigint": return TdsType.Int(8);
                case "smallint": return TdsType.Int(tiny ? 1 : 2);
                case "boolean": return TdsType.Bool();
                case "double precision": return TdsType.Float(8);
                case "real": return TdsType.Float(4);
                case "numeric":
                case "decimal":
                case "money":
                    {
                        byte scale = 0;
                        foreach (var row in rows)
                            if (row[i] is decimal) scale = Math.Max(scale, (byte)((decimal.GetBits((decimal)row[i])[3] >> 16) & 0xFF));
                        // The declared precision and scale are not known here: every numeric
                        // column goes out as decimal(38, s), where s is the largest scale among
                        // the values read, capped at 20. For example, values 1.5 and 2.25 give
                        // decimal(38,2), and no rows give decimal(38,0), whereas SQL Server
                        // reports the declared type.
                        return TdsType.Decimal(38, Math.Min(scale, (byte)20));
                    }
                case "uuid": return TdsType.Uuid();
                case "date": return TdsType.DateOnly();
                case "time without time zone": case "time": case "interval": return TdsType.TimeOnly();
                case "bytea":
                    {
                        int max = 1;
                        foreach (var row in rows) if (row[i] is byte[]) max = Math.Max(max, ((byte[])row[i]).Length);
                        return TdsType.Binary(max > 8000 ? -1 : 8000);
                    }
                default:
                    // Every timestamp type, with or without time zone, is sent as datetime2, so a
                    // column SQL Server would describe as datetime or datetimeoffset arrives as
                    // datetime2.
                    if (pgType.StartsWith("timestamp")) return TdsType.DateTime2();
                    {
                        // Every other type is sent as nvarchar(4000), or as nvarchar(max) when a
                        // value in this result is longer than 4000 characters, whatever length was
                        // declared. Values that are not strings are turned into strings first, so
                        // their own type is lost.
                        int max = 1;
                        foreach (var row in rows)
                            if (row[i] != null) { if (!(row[i] is string)) row[i] = TdsType.AsString(row[i]); max = Math.Max(max, ((string)row[i]).Length); }
                        return TdsType.String(max > 4000 ? -1 : 4000);
                    }
            }
        }

        // ------------------------------------------------------------------ EXEC and procedures

        void RunExec(List<Token> t)
        {
            // EXEC [@ret =] name [args] | EXEC (@sql) | EXEC sp_executesql N'..', N'..', @p = ..
            int i = 1;
            Var retVar = null;
            if (i + 1 < t.Count && t[i].Kind == Tk.Var && t[i + 1].IsOp("=")) { retVar = GetVar(t[i].Text); i += 2; }
            if (i < t.Count && t[i].IsOp("("))
            {
                var ps0 = new List<NpgsqlParameter>();
                int close = TSql.Close(t, i);
                string sql = Convert.ToString(Scalar("SELECT CAST(" + Rewrite(t.GetRange(i + 1, close - i - 1), ps0) + " AS text)", ps0));
                // The text runs with the caller's variables in place, so it can read and change
                // them, and its DECLAREs remain afterwards. A RETURN inside it also ends the
                // caller's batch, because returned is not reset here. In SQL Server, EXEC() runs
                // in a scope of its own.
                RunBatch(sql);
                return;
            }
            var nameToks = new List<Token>();
            while (i < t.Count && (t[i].Kind == Tk.Word || t[i].Kind == Tk.Quoted || t[i].IsOp(".")) && !(nameToks.Count > 0 && !t[i].IsOp(".") && !nameToks[nameToks.Count - 1].IsOp(".")))
                nameToks.Add(t[i++]);
            string name = nameToks.Where(x => !x.IsOp(".")).Select(x => x.Text).LastOrDefault() ?? "";
            // arguments
            var args = new List<Var>();
            var outTargets = new Dictionary<Var, Var>();
            while (i < t.Count)
            {
                int start = i, depth = 0;
                while (i < t.Count && !(depth == 0 && t[i].IsOp(",")))
                {
                    if (t[i].IsOp("(")) depth++; else if (t[i].IsOp(")")) depth--;
                    i++;
                }
                var a = t.GetRange(start, i - start);
                i++;
                if (a.Count == 0) continue;
                var v = new Var();
                if (a.Count > 2 && a[0].Kind == Tk.Var && a[1].IsOp("=")) { v.Name = a[0].Text; a = a.Skip(2).ToList(); }
                else v.Name = "";
                if (a.Count > 1 && (a[a.Count - 1].Is("OUTPUT") || a[a.Count - 1].Is("OUT"))) { v.Output = true; a.RemoveAt(a.Count - 1); }
                if (a.Count == 1 && a[0].Kind == Tk.Var)
                {
                    var src = GetVar(a[0].Text);
                    v.Value = src.Value; v.Type = src.Type; v.PgType = src.PgType;
                    if (v.Output) outTargets[v] = src;
                }
                else if (a.Count == 1 && a[0].Kind == Tk.Str) v.Value = a[0].Text;
                else
                {
                    var ps = new List<NpgsqlParameter>();
                    v.Value = Scalar("SELECT " + Rewrite(a, ps), ps);
                }
                args.Add(v);
            }
            bool wasInProc = inProc;
            var savedVars = vars;
            int? savedReturn = returnStatus;
            inProc = true;
            try
            {
                if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
                {
                    vars = new Dictionary<string, Var>(StringComparer.OrdinalIgnoreCase);
                    foreach (var p in args.Skip(2)) vars[p.Name] = p;
                    // The second argument, the parameter definition list, is skipped. Each
                    // parameter takes the name and value passed and its source variable's type,
                    // and an undeclared parameter simply becomes a variable, whereas SQL Server
                    // uses the declared types and rejects undeclared parameters.
                    RunBatch(Convert.ToString(args.Count > 0 ? args[0].Value : ""));
                }
                else
                {
                    vars = new Dictionary<string, Var>(StringComparer.OrdinalIgnoreCase);
                    returnStatus = null;
                    CallProcedure(name, args);
                    if (retVar != null) retVar.Value = returnStatus ?? 0;
                }
            }
            finally
            {
                vars = savedVars; inProc = wasInProc; returnStatus = savedReturn; returned = false;
            }
            foreach (var kv in outTargets) kv.Value.Value = kv.Key.Value;
        }

        class ProcInfo
        {
            public string Name;
            public string[] ArgNames, ArgModes, ArgTypes;
            public string ReturnType;
            public bool ReturnsSet;
            public char ReturnTypeKind;
            public HashSet<string> TinyColumns;   // result columns declared dbo.tinyint (PostgreSQL reports the base type)
        }

        ProcInfo FindProcedure(string name)
        {
            const string q = @"select p.proname, coalesce(p.proargnames, '{}'::text[]), coalesce(p.proargmodes::text[], '{}'::text[]),
  array(select format_type(x.t, null) from unnest(coalesce(p.proallargtypes, p.proargtypes::oid[])) with ordinality x(t, o) order by x.o),
  format_type(p.prorettype, null), p.proretset, t.typtype::text,
  array(select a.attname::text from pg_attribute a join pg_type at on at.oid = a.atttypid
        where a.attrelid = t.typrelid and a.attnum > 0 and at.typname = 'tinyint')
from pg_proc p join pg_namespace n on n.oid = p.pronamespace join pg_type t on t.oid = p.prorettype
where n.nspname = 'dbo' and lower(p.proname) = lower(@n) and p.prokind = 'f'
order by (p.proname = @n) desc limit 1";
            using (var c = new NpgsqlCommand(q, pg, tx))
            {
                c.Parameters.AddWithValue("n", name);
                using (var r = c.ExecuteReader())
                {
                    if (!r.Read()) return null;
                    var info = new ProcInfo
                    {
                        Name = r.GetString(0),
                        ArgNames = r.GetFieldValue<string[]>(1),
                        ArgModes = r.GetFieldValue<string[]>(2),
                        ArgTypes = r.GetFieldValue<string[]>(3),
                        ReturnType = r.GetString(4),
                        ReturnsSet = r.GetBoolean(5),
                        ReturnTypeKind = r.GetString(6)[0],
                        TinyColumns = new HashSet<string>(r.GetFieldValue<string[]>(7))
                    };
                    for (int k = 0; k < info.ArgTypes.Length; k++)
                        if (info.ArgTypes[k].EndsWith("tinyint") && k < info.ArgNames.Length && info.ArgModes.Length > k && info.ArgModes[k] != "i")
                            info.TinyColumns.Add(info.ArgNames[k]);
                    return info;
                }
            }
        }

        string Mode(ProcInfo p, int k) { return p.ArgModes.Length == 0 ? "i" : p.ArgModes[k]; }

        void CallProcedure(string name, List<Var> ps)
        {
            var proc = Guarded(() => FindProcedure(name));
            if (proc == null) throw new SqlError(2812, "Could not find stored procedure '" + name + "'.");
            var sqlArgs = new List<string>();
            var nps = new List<NpgsqlParameter>();
            int positional = 0;
            var inputs = Enumerable.Range(0, proc.ArgTypes.Length).Where(k => Mode(proc, k) == "i" || Mode(proc, k) == "b" || Mode(proc, k) == "v").ToList();
            foreach (var p in ps)
            {
                if (p.IsDefault && !p.Output) continue;
                string pname = (p.Name ?? "").TrimStart('@');
                int k;
                // Positional arguments beyond the function's inputs are dropped, whereas SQL
                // Server fails with a too-many-arguments error. Inputs left out are simply not
                // passed, so PostgreSQL either uses the function's defaults or finds no matching
                // function.
                if (pname == "") { if (positional >= inputs.Count) continue; k = inputs[positional++]; }
                else
                {
                    // DBEngine sends the names lower-cased: match without case; a name the function lacks is left out
                    k = inputs.FindIndex(x => x < proc.ArgNames.Length && string.Equals(proc.ArgNames[x], pname, StringComparison.OrdinalIgnoreCase));
                    if (k < 0) continue;
                    k = inputs[k];
                }
                string ph = "tdsp" + nps.Count;
                var np = ToParameter(ph, p);
                nps.Add(np);
                string arg = "@" + ph + "::" + proc.ArgTypes[k];
                sqlArgs.Add(k < proc.ArgNames.Length && proc.ArgNames[k] != "" ? TSql.Quote(proc.ArgNames[k]) + " => " + arg : arg);
            }
            string call = "dbo." + TSql.Quote(proc.Name) + "(" + string.Join(", ", sqlArgs) + ")";
            bool hasOut = proc.ArgModes.Any(m => m == "o" || m == "b");
            bool wantsOut = ps.Any(p => p.Output);
            Program.Log("pg call: " + call);
            if (proc.ReturnType == "void")
            {
                Guarded(() => { using (var c = Command("SELECT " + call, nps)) c.ExecuteNonQuery(); return 0; });
                return;
            }
            if (!proc.ReturnsSet && hasOut && wantsOut)
            {
                Guarded(() =>
                {
                    using (var c = Command("SELECT * FROM " + call, nps))
                    using (var r = c.ExecuteReader())
                    {
                        // Output values are matched to the caller's parameters by name without
                        // case, so an OUTPUT argument passed by position, with no name, keeps its
                        // old value, whereas SQL Server fills it by position.
                        if (r.Read())
                            foreach (var p in ps.Where(x => x.Output))
                                for (int i = 0; i < r.FieldCount; i++)
                                    if (string.Equals(r.GetName(i), (p.Name ?? "").TrimStart('@'), StringComparison.OrdinalIgnoreCase))
                                        p.Value = r.IsDBNull(i) ? null : r.GetValue(i);
                    }
                    return 0;
                });
                return;
            }
            if (!proc.ReturnsSet && proc.ReturnTypeKind != 'c' && proc.ReturnType != "record")
            {
                var v = Scalar("SELECT " + call, nps);
                // An integer the function returns becomes the return status and is also sent as a
                // one-row unnamed result, whereas a SQL Server RETURN gives the status and no
                // rows. Any other return type leaves the status null, so EXEC @r = stores 0.
                if (v is int || v is short || v is long) returnStatus = Convert.ToInt32(v);
                var rows = new List<object[]> { new object[] { v } };
                var cols = new List<Column> { new Column { Name = "", Type = ColumnType(proc.ReturnType == "dbo.tinyint" ? "smallint" : proc.ReturnType, proc.ReturnType.EndsWith("tinyint"), rows, 0) } };
                SendRows(cols, rows);
                lastRowCount = 1;
                Done(TdsWriter.CmdSelect, 1, true);
                // an int result is also the number of rows the procedure changed (ExecuteNonQuery, EF ExecuteFunction)
                if (returnStatus != null) Done(TdsWriter.CmdUpdate, Math.Max(0, returnStatus.Value), true);
                return;
            }
            RunSql("SELECT * FROM " + call, nps, TdsWriter.CmdSelect, proc.TinyColumns);
        }

        // ------------------------------------------------------------------ DeriveParameters

        void DescribeProcedure(List<Var> ps)
        {
            var nameParam = ps.FirstOrDefault(p => p.Name.Equals("@procedure_name", StringComparison.OrdinalIgnoreCase)) ?? ps.FirstOrDefault();
            string name = ProcName(Convert.ToString(nameParam == null ? "" : nameParam.Value));
            var proc = Guarded(() => FindProcedure(name));
            string[] names = { "PROCEDURE_CATALOG", "PROCEDURE_SCHEMA", "PROCEDURE_NAME", "PARAMETER_NAME", "ORDINAL_POSITION",
                "PARAMETER_TYPE", "PARAMETER_HASDEFAULT", "PARAMETER_DEFAULT", "IS_NULLABLE", "DATA_TYPE", "CHARACTER_MAXIMUM_LENGTH",
                "CHARACTER_OCTET_LENGTH", "NUMERIC_PRECISION", "NUMERIC_SCALE", "DESCRIPTION", "TYPE_NAME", "LOCAL_TYPE_NAME",
                "SS_DATETIME_PRECISION", "MANAGED_DATA_TYPE", "TYPE_CATALOG_NAME", "TYPE_SCHEMA_NAME", "UDT_CATALOGNAME", "UDT_SCHEMANAME",
                "UDT_NAME", "XML_CATALOGNAME", "XML_SCHEMANAME", "XML_SCHEMACOLLECTIONNAME" };
            TdsType s = TdsType.String(4000), i2 = TdsType.Int(2), i4 = TdsType.Int(4), b = TdsType.Bool();
            TdsType[] types = { s, s, s, s, i2, i2, b, s, b, i2, i4, i4, i2, i2, s, s, s, i2, i2, s, s, s, s, s, s, s, s };
            var cols = names.Select((n, k) => new Column { Name = n, Type = types[k] }).ToList();
            var rows = new List<object[]>();
            if (proc != null)
            {
                rows.Add(ParamRow(proc.Name, "@RETURN_VALUE", 0, 4, "integer"));
                short ord = 1;
                for (int k = 0; k < proc.ArgTypes.Length; k++)
                {
                    string m = Mode(proc, k);
                    if (m == "t") continue;
                    rows.Add(ParamRow(proc.Name, "@" + (k < proc.ArgNames.Length ? proc.ArgNames[k] : "p" + k), ord++, (short)(m == "i" || m == "v" ? 1 : 2), proc.ArgTypes[k]));
                }
            }
            SendRows(cols, rows);
            Done(TdsWriter.CmdSelect, rows.Count, true);
        }

        object[] ParamRow(string proc, string name, short ordinal, short direction, string pgType)
        {
            short oledb, managed; int? len = null; short? prec = null, scale = null; string typeName;
            // Parameter types are described from the PostgreSQL type alone: every numeric as
            // decimal(18,4), every timestamp as datetime with scale 3, and every text or other
            // type as nvarchar(max). No parameter is shown as having a default, whereas SQL Server
            // reports each declared type, length and default.
            switch (pgType.Replace("dbo.", ""))
            {
                case "integer": oledb = 3; managed = 8; typeName = "int"; prec = 10; break;
                case "bigint": oledb = 20; managed = 0; typeName = "bigint"; prec = 19; break;
                case "smallint": oledb = 2; managed = 16; typeName = "smallint"; prec = 5; break;
                case "tinyint": oledb = 17; managed = 20; typeName = "tinyint"; prec = 3; break;
                case "boolean": oledb = 11; managed = 2; typeName = "bit"; break;
                case "numeric": oledb = 131; managed = 5; typeName = "decimal"; prec = 18; scale = 4; break;
                case "double precision": oledb = 5; managed = 6; typeName = "float"; prec = 15; break;
                case "real": oledb = 4; managed = 13; typeName = "real"; prec = 7; break;
                case "date": oledb = 7; managed = 31; typeName = "date"; scale = 0; break;
                case "time without time zone": oledb = 145; managed = 32; typeName = "time"; scale = 7; break;
                case "uuid": oledb = 72; managed = 14; typeName = "uniqueidentifier"; break;
                case "bytea": oledb = 128; managed = 21; typeName = "varbinary"; len = -1; break;
                default:
                    if (pgType.StartsWith("timestamp")) { oledb = 135; managed = 4; typeName = "datetime"; scale = 3; break; }
                    oledb = 130; managed = 12; typeName = "nvarchar"; len = -1; break;
            }
            return new object[] { database, "dbo", proc + ";1", name, ordinal, direction, false, null, true, oledb, len, len, prec, scale,
                null, typeName, typeName, scale, managed, null, null, null, null, null, null, null, null };
        }
    }

    /// <summary>The names in schema dbo, to send a name with the case PostgreSQL stores it (SQL Server compares
    /// names without case), and the columns declared as dbo.tinyint.</summary>
    class Catalog
    {
        static readonly Dictionary<string, Catalog> all = new Dictionary<string, Catalog>();
        readonly string database;
        volatile bool stale = true;
        Dictionary<string, string> relations, columns, functions;
        HashSet<long> tiny;
        HashSet<string> exactColumns;
        Dictionary<string, List<string>> tableColumns;

        Catalog(string db) { database = db; }

        public static Catalog For(string db, NpgsqlConnection pg)
        {
            Catalog c;
            lock (all) { if (!all.TryGetValue(db, out c)) all[db] = c = new Catalog(db); }
            c.stale = true;   // read again at each login: a test may have made the database anew
            c.Refresh(pg);
            return c;
        }

        public void EnsureFresh(NpgsqlConnection pg) { if (stale) Refresh(pg); }

        public void Invalidate() { stale = true; }

        void Refresh(NpgsqlConnection pg)
        {
            lock (this)
            {
                if (!stale) return;
                var rel = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                var col = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                var fn = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                var tn = new HashSet<long>();
                var ex = new HashSet<string>();
                Action<string, Action<NpgsqlDataReader>> q = (sql, a) =>
                {
                    using (var c = new NpgsqlCommand(sql, pg))
                    using (var r = c.ExecuteReader()) while (r.Read()) a(r);
                };
                q("select c.relname from pg_class c join pg_namespace n on n.oid = c.relnamespace where n.nspname = 'dbo' and c.relkind in ('r','v','m','p','f')",
                    r => { var s = r.GetString(0); if (!rel.ContainsKey(s)) rel[s] = s; });
                var tc = new Dictionary<string, List<string>>();
                q("select c.relname, a.attname from pg_attribute a join pg_class c on c.oid = a.attrelid join pg_namespace n on n.oid = c.relnamespace where n.nspname = 'dbo' and a.attnum > 0 and not a.attisdropped and c.relkind in ('r','v','m','p','f') order by c.relname, a.attnum",
                    r =>
                    {
                        var s = r.GetString(1); ex.Add(s); if (!col.ContainsKey(s)) col[s] = s;
                        List<string> l; if (!tc.TryGetValue(r.GetString(0), out l)) tc[r.GetString(0)] = l = new List<string>(); l.Add(s);
                    });
                q("select p.proname, coalesce(p.proargnames, '{}'::text[]) from pg_proc p join pg_namespace n on n.oid = p.pronamespace where n.nspname = 'dbo'",
                    r =>
                    {
                        var s = r.GetString(0); if (!fn.ContainsKey(s)) fn[s] = s;
                        foreach (var a in r.GetFieldValue<string[]>(1)) { ex.Add(a); if (a != "" && !col.ContainsKey(a)) col[a] = a; }
                    });
                q("select a.attrelid::bigint, a.attnum from pg_attribute a join pg_type t on t.oid = a.atttypid join pg_namespace n on n.oid = t.typnamespace where t.typname = 'tinyint' and n.nspname = 'dbo'",
                    r => tn.Add((r.GetInt64(0) << 16) | (ushort)r.GetInt16(1)));
                relations = rel; columns = col; functions = fn; tiny = tn; exactColumns = ex; tableColumns = tc;
                stale = false;
            }
        }

        public string Relation(string name)
        {
            string exact;
            return relations.TryGetValue(name, out exact) ? exact : null;
        }

        public string Resolve(string name, bool paren, List<string> tables)
        {
            string exact;
            if (!paren && tables != null && tables.Count > 0 && !relations.ContainsKey(name))
            {
                // a column of the tables this statement names: exact spelling first, then without case
                string ci = null;
                foreach (var t in tables)
                {
                    List<string> cols;
                    if (!tableColumns.TryGetValue(t, out cols)) continue;
                    foreach (var c in cols)
                    {
                        if (c == name) return name;
                        if (ci == null && string.Equals(c, name, StringComparison.OrdinalIgnoreCase)) ci = c;
                    }
                }
                if (ci != null) return ci;
            }
            if (paren ? functions.ContainsKey(name) && functions[name] == name || relations.ContainsKey(name) && relations[name] == name
                      : relations.ContainsKey(name) && relations[name] == name || exactColumns.Contains(name)) return name;
            if (paren)
            {
                if (functions.TryGetValue(name, out exact) && exact != exact.ToLowerInvariant()) return exact;
                if (functions.ContainsKey(name)) return null;
                return relations.TryGetValue(name, out exact) ? exact : null;
            }
            if (relations.TryGetValue(name, out exact)) return exact;
            if (columns.TryGetValue(name, out exact)) return exact;
            return null;
        }

        public bool IsTinyInt(uint table, short attnum) { return tiny.Contains(((long)table << 16) | (ushort)attnum); }
    }
}
