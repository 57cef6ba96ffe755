// SQL Server stand-in: one client connection. Answers pre-login and login, then runs SQL batches, RPCs and
// transaction requests on a PostgreSQL connection to the database the login names.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using Npgsql;
using NpgsqlTypes;

namespace SqlServerStandIn
{
    /// <summary>A T-SQL variable or RPC parameter: its value and the type the client gave it.</summary>
    class Var
    {
        public string Name;
        public object Value;
        public TdsType Type;        // from the client, may be null
        public string PgType;       // from a DECLARE, may be null
        public bool Output;
        public bool IsDefault;      // an RPC parameter sent without a value: the procedure's default applies
    }

    /// <summary>An error to send as an ERROR token with a SQL Server number.</summary>
    class SqlError : Exception
    {
        public int Number; public byte Class;
        public SqlError(int number, string message, byte cls = 16) : base(message) { Number = number; Class = cls; }
    }

    partial class Session
    {
        readonly TcpClient client;
        Stream stream;      // where the current response goes
        Channel channel;
        bool marsRequested;
        int packetSize = 4096;
        string database;
        NpgsqlConnection pg;
        NpgsqlTransaction tx;
        int tranCount;
        long txId;
        bool nocount;
        Catalog catalog;
        TdsWriter w = new TdsWriter();
        Dictionary<string, Var> vars = new Dictionary<string, Var>(StringComparer.OrdinalIgnoreCase);
        long lastRowCount;
        int? returnStatus;
        bool inProc;
        bool returned;

        public Session(TcpClient c) { client = c; }

        public void Run()
        {
            try
            {
                channel = new Channel(client.GetStream());
                while (true)
                {
                    int sid;
                    var m = channel.Read(out sid);
                    if (m == null) break;
                    stream = channel.Output(sid);
                    if (m.ResetConnection) ResetSession();
                    Handle(m);
                }
            }
            catch (IOException) { }
            catch (Exception e) { Console.WriteLine("session ended: " + e); }
            finally
            {
                try { if (pg != null) pg.Dispose(); } catch { }
                try { client.Close(); } catch { }
            }
        }

        void ResetSession()
        {
            if (tx != null) { try { tx.Rollback(); } catch { } tx = null; tranCount = 0; }
            nocount = false;
            vars.Clear();
        }

        void Handle(TdsMessage m)
        {
            switch (m.Type)
            {
                case TdsMessage.PreLogin: PreLogin(m.Data); return;
                case TdsMessage.Login7: Login(m.Data); return;
                case TdsMessage.Attention:
                    // Only acknowledges the attention. Each message is handled to its end before
                    // the next is read, so there is no running request left to cancel. SQL Server
                    // instead stops the batch that is running.
                    w.Done(TdsWriter.DoneToken, TdsWriter.DoneAttn, 0, 0);
                    w.Flush(stream, packetSize);
                    return;
            }
            vars.Clear();
            lastRowCount = 0;
            returned = false;
            try
            {
                switch (m.Type)
                {
                    case TdsMessage.SqlBatch:
                        {
                            var r = new TdsReader(m.Data);
                            r.SkipAllHeaders();
                            string sql = Encoding.Unicode.GetString(m.Data, r.Pos, m.Data.Length - r.Pos);
                            Program.Log("batch: " + sql);
                            inProc = false;
                            RunBatch(sql);
                            w.Done(TdsWriter.DoneToken, TdsWriter.DoneFinal, 0, 0);
                            break;
                        }
                    case TdsMessage.Rpc: Rpc(m.Data); break;
                    case TdsMessage.TransactionManager: TransactionManager(m.Data); break;
                    default: throw new SqlError(40000, "TDS message type " + m.Type + " is not supported by the SQL Server stand-in");
                }
            }
            catch (SqlError e)
            {
                Program.Log("error " + e.Number + ": " + e.Message);
                SendError(e.Number, e.Message, e.Class);
                w.Done(m.Type == TdsMessage.Rpc ? TdsWriter.DoneProc : TdsWriter.DoneToken, TdsWriter.DoneError, 0, 0);
            }
            catch (Exception e) when (!(e is System.IO.IOException))
            {
                // a fault of the stand-in itself: drop what was built and answer with an error, keeping the connection
                Console.WriteLine("stand-in fault: " + e);
                w = new TdsWriter();
                SendError(50000, "SQL Server stand-in: " + e.Message);
                w.Done(m.Type == TdsMessage.Rpc ? TdsWriter.DoneProc : TdsWriter.DoneToken, TdsWriter.DoneError, 0, 0);
            }
            w.Flush(stream, packetSize);
            // PostgreSQL went away inside a transaction: end this connection, so the client's pool drops it
            if (pg != null && (pg.FullState & ConnectionState.Broken) != 0) throw new IOException("PostgreSQL connection broken");
        }

        void SendError(int number, string message, byte cls = 16)
        {
            w.Message(true, number, 1, cls, message, "IXNERIX", "", 1);
        }

        // ------------------------------------------------------------------ pre-login and login

        void PreLogin(byte[] d)
        {
            // the client's MARS option (4): answered as asked, the SMP frames that follow are read by Channel
            for (int i = 0; i + 4 < d.Length && d[i] != 0xFF; i += 5)
            {
                int off = (d[i + 1] << 8) | d[i + 2], len = (d[i + 3] << 8) | d[i + 4];
                if (d[i] == 4 && len > 0 && off < d.Length) marsRequested = d[off] == 1;
            }
            // The ENCRYPTION answer of 2 declines encryption for the whole connection. SQL Server
            // can negotiate TLS here.
            var w2 = new TdsWriter();
            // option table: VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS, terminator
            byte[][] data = {
                new byte[] { 10, 50, 0x06, 0x40, 0, 0 },   // 10.50.1600
                new byte[] { 2 },
                new byte[] { 0 },
                new byte[0],
                new byte[] { (byte)(marsRequested ? 1 : 0) } };
            int offset = data.Length * 5 + 1;
            for (int i = 0; i < data.Length; i++)
            {
                w2.Byte((byte)i);
                w2.Byte((byte)(offset >> 8)); w2.Byte((byte)offset);
                w2.Byte((byte)(data[i].Length >> 8)); w2.Byte((byte)data[i].Length);
                offset += data[i].Length;
            }
            w2.Byte(0xFF);
            foreach (var opt in data) w2.Bytes(opt);
            w2.Flush(stream, packetSize);
        }

        void Login(byte[] d)
        {
            var r = new TdsReader(d);
            int requestedPacket = BitConverter.ToInt32(d, 8);
            Func<int, string> field = off =>
            {
                int o = BitConverter.ToUInt16(d, off), n = BitConverter.ToUInt16(d, off + 2);
                return n == 0 ? "" : Encoding.Unicode.GetString(d, o, n * 2);
            };
            // Only the database name is taken from the login record. The user name and password
            // are neither read nor checked, so any login succeeds once PostgreSQL opens, while SQL
            // Server authenticates it. An empty name falls back to "Ixnerix" rather than to the
            // login's default database.
            database = field(68);
            if (database == "") database = "Ixnerix";
            if (requestedPacket >= 512 && requestedPacket <= 32767) packetSize = requestedPacket;
            try
            {
                OpenPostgres();
            }
            catch (Exception e)
            {
                Program.LogAlways("login failed: " + e.Message);
                SendError(4060, "Cannot open database \"" + database + "\" requested by the login. The login failed. (" + e.Message + ")", 11);
                w.Done(TdsWriter.DoneToken, TdsWriter.DoneError, 0, 0);
                w.Flush(stream, packetSize);
                throw new IOException("login failed");
            }
            w.EnvChange(1, database, "master");
            w.Message(false, 5701, 2, 0, "Changed database context to '" + database + "'.", "IXNERIX", "", 1);
            w.EnvChangeBinary(7, TdsType.DefaultCollation, new byte[0]);
            w.EnvChange(2, "us_english", "");
            w.EnvChange(4, packetSize.ToString(), packetSize.ToString());
            w.LoginAck(0x74000004, "Microsoft SQL Server", 10, 50, 1600);
            w.Done(TdsWriter.DoneToken, TdsWriter.DoneFinal, 0, 0);
            w.Flush(stream, packetSize);
        }

        void OpenPostgres()
        {
            var cs = new NpgsqlConnectionStringBuilder(Program.PostgresConnection) { Database = database, SearchPath = "dbo,pg_catalog", Pooling = false, Enlist = false, CommandTimeout = 0 };
            pg = new NpgsqlConnection(cs.ConnectionString);
            pg.Open();
            catalog = Catalog.For(database, pg);
        }

        // ------------------------------------------------------------------ transactions

        void BeginTran()
        {
            if (tx == null)
            {
                tx = pg.BeginTransaction(IsolationLevel.ReadCommitted);
                txId++;
                tranCount = 1;
                w.EnvChangeBinary(8, BitConverter.GetBytes(txId), new byte[0]);
            }
            else tranCount++;
        }

        void CommitTran(bool all)
        {
            if (tx == null) throw new SqlError(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            if (!all && tranCount > 1) { tranCount--; return; }
            var t = tx; tx = null; tranCount = 0;
            w.EnvChangeBinary(9, new byte[0], BitConverter.GetBytes(txId));
            t.Commit();
        }

        void RollbackTran(string savepoint)
        {
            if (tx == null) throw new SqlError(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            if (!string.IsNullOrEmpty(savepoint))
            {
                using (var c = new NpgsqlCommand("ROLLBACK TO SAVEPOINT " + TSql.Quote(savepoint), pg, tx)) c.ExecuteNonQuery();
                return;
            }
            var t = tx; tx = null; tranCount = 0;
            w.EnvChangeBinary(10, new byte[0], BitConverter.GetBytes(txId));
            t.Rollback();
        }

        void TransactionManager(byte[] d)
        {
            var r = new TdsReader(d);
            r.SkipAllHeaders();
            int type = r.UShort();
            Program.Log("TM request " + type);
            switch (type)
            {
                case 5: // begin
                    // The isolation-level byte is skipped and the transaction name dropped.
                    // BeginTran always opens read committed, unlike SQL Server, which applies the
                    // level the request asks for.
                    r.Byte(); if (!r.AtEnd) r.BVarChar();
                    BeginTran();
                    break;
                case 7: // commit
                case 8: // rollback
                    {
                        string name = r.AtEnd ? "" : r.BVarChar();
                        byte flags = r.AtEnd ? (byte)0 : r.Byte();
                        if (type == 7) CommitTran(true);
                        else RollbackTran(name);
                        if ((flags & 1) != 0) BeginTran();
                        break;
                    }
                case 9: // save
                    {
                        string name = r.BVarChar();
                        if (tx == null) throw new SqlError(628, "Cannot issue SAVE TRANSACTION when there is no active transaction.");
                        using (var c = new NpgsqlCommand("SAVEPOINT " + TSql.Quote(name), pg, tx)) c.ExecuteNonQuery();
                        break;
                    }
                case 1: // DTC address
                case 2: // propagate
                case 6: // promote
                    throw new SqlError(8501, "Distributed transactions are not supported by the SQL Server stand-in.");
            }
            w.Done(TdsWriter.DoneToken, TdsWriter.DoneFinal, 0, 0);
        }

        // ------------------------------------------------------------------ RPC

        void Rpc(byte[] d)
        {
            var r = new TdsReader(d);
            r.SkipAllHeaders();
            inProc = true;
            while (!r.AtEnd)
            {
                int nameLen = r.UShort();
                string name;
                if (nameLen == 0xFFFF)
                {
                    int id = r.UShort();
                    name = id == 10 ? "sp_executesql" : id == 13 ? "sp_prepexec" : id == 11 ? "sp_prepare" : id == 12 ? "sp_execute" : id == 15 ? "sp_unprepare" : "sp_" + id;
                }
                else name = r.Unicode(nameLen);
                r.UShort(); // option flags
                var ps = new List<Var>();
                while (!r.AtEnd && r.Buf[r.Pos] != 0x80 && r.Buf[r.Pos] != 0xFF && r.Buf[r.Pos] != 0xFE)
                {
                    var p = new Var { Name = r.BVarChar() };
                    byte status = r.Byte();
                    p.Output = (status & 1) != 0;
                    p.IsDefault = (status & 2) != 0;
                    p.Type = TdsType.ReadInfo(r);
                    p.Value = p.Type.ReadValue(r);
                    ps.Add(p);
                }
                if (!r.AtEnd) r.Byte();
                Program.Log("rpc " + name + "(" + string.Join(", ", ps.Select(p => p.Name + "=" + (p.Value is string && ((string)p.Value).Length > 300 ? ((string)p.Value).Substring(0, 300) : p.Value))) + ")");
                vars.Clear();
                returnStatus = null;
                returned = false;
                try
                {
                    RunRpc(name, ps);
                    w.ReturnStatus(returnStatus ?? 0);
                    ushort ord = 0;
                    foreach (var p in ps)
                    {
                        if (p.Output) w.ReturnValue(ord, p.Name, OutType(p), p.Value);
                        ord++;
                    }
                    w.Done(TdsWriter.DoneProc, r.AtEnd ? TdsWriter.DoneFinal : TdsWriter.DoneMore, 0, 0);
                }
                catch (SqlError e)
                {
                    Program.Log("error " + e.Number + ": " + e.Message);
                    SendError(e.Number, e.Message, e.Class);
                    w.ReturnStatus(returnStatus ?? -6);
                    w.Done(TdsWriter.DoneProc, (ushort)(TdsWriter.DoneError | (r.AtEnd ? 0 : TdsWriter.DoneMore)), 0, 0);
                }
            }
        }

        static TdsType OutType(Var p)
        {
            var t = p.Type;
            switch (t.Code)
            {
                case TdsType.IntN: case TdsType.BitN: case TdsType.FltN: case TdsType.Guid: case TdsType.DecimalN:
                case TdsType.DateN: case TdsType.TimeN: case TdsType.DateTime2N: case TdsType.DateTimeN:
                    return t;
                case TdsType.NumericN: return TdsType.Decimal(t.Precision, t.Scale);
                case TdsType.Int1: return TdsType.Int(1);
                case TdsType.Int2: return TdsType.Int(2);
                case TdsType.Int4: return TdsType.Int(4);
                case TdsType.Int8: return TdsType.Int(8);
                case TdsType.Bit: return TdsType.Bool();
                case TdsType.Flt8: return TdsType.Float(8);
                case TdsType.Flt4: return TdsType.Float(4);
                case TdsType.DateTime: return new TdsType { Code = TdsType.DateTimeN, MaxLength = 8 };
                case TdsType.BigVarBin: case TdsType.BigBinary: case TdsType.Image: return new TdsType { Code = TdsType.BigVarBin, MaxLength = t.MaxLength == 0xFFFF ? 0xFFFF : Math.Max(1, Math.Min(8000, t.MaxLength)) };
                default:
                    {
                        int max = t.MaxLength == 0xFFFF || t.MaxLength <= 0 ? 0xFFFF : t.Code == TdsType.NVarChar || t.Code == TdsType.NChar ? t.MaxLength : Math.Min(8000, t.MaxLength * 2);
                        if (max != 0xFFFF && p.Value is string && ((string)p.Value).Length * 2 > max) max = 0xFFFF;
                        return new TdsType { Code = TdsType.NVarChar, MaxLength = max, Collation = TdsType.DefaultCollation };
                    }
            }
        }

        void RunRpc(string name, List<Var> ps)
        {
            string bare = ProcName(name);
            switch (bare.ToLowerInvariant())
            {
                case "sp_executesql":
                    {
                        if (ps.Count == 0) throw new SqlError(201, "Procedure expects parameter '@statement', which was not supplied.");
                        string sql = Convert.ToString(ps[0].Value);
                        // The second parameter, sp_executesql's declaration list, is skipped
                        // without being parsed or checked against the parameters sent. Only
                        // parameters from the third on become variables, keyed by the name the
                        // client gave. SQL Server checks the sent parameters against that list.
                        foreach (var p in ps.Skip(2)) vars[p.Name] = p;
                        RunBatch(sql);
                        return;
                    }
                case "sp_procedure_params_100_managed":
                case "sp_procedure_params_managed":
                case "sp_procedure_params_rowset":
                case "sp_procedure_params_90_rowset":
                case "sp_procedure_params_100_rowset":
                    DescribeProcedure(ps);
                    return;
                case "sp_reset_connection":
                    // Resets only the open transaction (rolled back), NOCOUNT and the variables.
                    // SQL Server's reset also drops temporary tables and restores SET options.
                    ResetSession();
                    return;
            }
            CallProcedure(bare, ps);
        }

        /// <summary>[db].[dbo].[name];1 -> name</summary>
        static string ProcName(string name)
        {
            var toks = TSql.Tokenize(name);
            string last = name;
            foreach (var t in toks) if (t.Kind == Tk.Word || t.Kind == Tk.Quoted) last = t.Text;
            int semi = last.IndexOf(';');
            return semi > 0 ? last.Substring(0, semi) : last;
        }
    }
}
