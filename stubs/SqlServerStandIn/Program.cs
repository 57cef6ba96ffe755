// SQL Server stand-in (stub): SQL Server can't be had here, so this small program stands in for it. It listens on
// 127.0.0.1 (port: environment IXNERIX_SQL_PORT, else appSetting "Port", default 1433), speaks TDS 7.x to the
// program's own SqlClient (EF4, LINQ to SQL, SqlCommand) and runs every batch and procedure call on PostgreSQL
// through Npgsql, rewriting only the T-SQL syntax PostgreSQL lacks (TSql.cs). T-SQL functions and types live in
// PostgreSQL as objects of schema dbo (tsql-compat.sql); a stored procedure is the PostgreSQL function of its name.
using System;
using System.Configuration;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
    static class Program
    {
        public static string PostgresConnection;
        public static bool Trace;

        static int Main(string[] args)
        {
            string port = Environment.GetEnvironmentVariable("IXNERIX_SQL_PORT") ?? ConfigurationManager.AppSettings["Port"] ?? "1433";
            string pgPort = Environment.GetEnvironmentVariable("IXNERIX_PG_PORT") ?? ConfigurationManager.AppSettings["PostgresPort"] ?? "55432";
            PostgresConnection = (ConfigurationManager.AppSettings["Postgres"] ?? "Host=127.0.0.1;Username=postgres") + ";Port=" + pgPort;
            Trace = Environment.GetEnvironmentVariable("IXNERIX_SQL_TRACE") == "1";
            var listener = new TcpListener(IPAddress.Loopback, int.Parse(port));
            listener.Start();
            Console.WriteLine("SQL Server stand-in on 127.0.0.1:" + port + ", PostgreSQL port " + pgPort);
            while (true)
            {
                var client = listener.AcceptTcpClient();
                client.NoDelay = true;
                var t = new Thread(() => new Session(client).Run()) { IsBackground = true };
                t.Start();
            }
        }

        /// <summary>Every request when IXNERIX_SQL_TRACE=1.</summary>
        public static void Log(string s)
        {
            if (Trace) LogAlways(s);
        }

        /// <summary>PostgreSQL errors and failed logins, with the SQL, always.</summary>
        public static void LogAlways(string s)
        {
            lock (typeof(Program)) Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + s);
        }
    }
}
