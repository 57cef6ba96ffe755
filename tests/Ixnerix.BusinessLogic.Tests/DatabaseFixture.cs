using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Ixnerix.DataAccessLayer;
using Xunit;

namespace Ixnerix.BusinessLogic.Tests
{
    /// <summary>
    /// A database IxnerixBlTests_&lt;process id&gt; built from the schema files (as start.sh builds Ixnerix) on the
    /// PostgreSQL of ./start.sh --services, reached through the SQL Server stand-in, with IxnerixEntitiesFactory
    /// pointed at it as Global.asax does.
    /// </summary>
    public class DatabaseFixture
    {
        static readonly string Database = "IxnerixBlTests_" + Process.GetCurrentProcess().Id;

        public DatabaseFixture()
        {
            TestConfig.Load();
            var root = Path.GetDirectoryName(typeof(DatabaseFixture).Assembly.Location);
            while (!File.Exists(Path.Combine(root, "Ixnerix.sln"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
            var port = Environment.GetEnvironmentVariable("IXNERIX_PG_PORT") ?? "55432";
            foreach (var old in Psql(port, "postgres", "-tA", "-c", "select datname from pg_database where datname like 'IxnerixBlTests%'")
                         .Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
                try { Psql(port, "postgres", "-c", "drop database \"" + old.Trim() + "\""); } catch (InvalidOperationException) { }
            Psql(port, "postgres", "-c", "create database \"" + Database + "\"", "-c", "alter database \"" + Database + "\" set search_path = dbo, pg_catalog");
            var files = new[] { Path.Combine(root, "stubs/SqlServerStandIn/tsql-compat.sql") }
                .Concat(Directory.GetFiles(Path.Combine(root, "010_IxnerixDataAccessLayer/Database"), "*.sql").OrderBy(f => f, StringComparer.Ordinal));
            foreach (var f in files) Psql(port, Database, "-f", f);
            LoadConfig();
            IxnerixEntitiesFactory.ConnectionString = "IxnerixEntities";
            IxnerixEntitiesFactory.ConnectionStringSqlClient = "IxnerixEntities_SqlClient";
            // EF's first model load starts System.Web's configuration, which replaces the process configuration
            // (Mono): it is done here, and the settings go back in after it.
            LoadModel();
            LoadConfig();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void LoadModel()
        {
            using (var db = IxnerixEntitiesFactory.CreateIxnerixEntities()) db.tblUnionDeal.Take(1).ToList();
        }

        /// <summary>This assembly's appSettings and connection strings into the process configuration.</summary>
        public static void LoadConfig()
        {
            TestConfig.Load();
            var appSettings = ConfigurationManager.AppSettings;
            typeof(System.Collections.Specialized.NameObjectCollectionBase).GetProperty("IsReadOnly", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(appSettings, false);
            var own = ConfigurationManager.OpenExeConfiguration(typeof(DatabaseFixture).Assembly.Location);
            foreach (KeyValueConfigurationElement setting in own.AppSettings.Settings)
                appSettings[setting.Key] = setting.Value;
            var process = TestConfig.Process();
            foreach (ConnectionStringSettings cs in own.ConnectionStrings.ConnectionStrings)
                if (process.ConnectionStrings.ConnectionStrings[cs.Name] == null)
                    process.ConnectionStrings.ConnectionStrings.Add(new ConnectionStringSettings(cs.Name, cs.ConnectionString.Replace("Initial Catalog=IxnerixBlTests", "Initial Catalog=" + Database), cs.ProviderName));
        }

        static string Psql(string port, string db, params string[] args)
        {
            var psi = new ProcessStartInfo("psql", "-h 127.0.0.1 -p " + port + " -U postgres -X -q -v ON_ERROR_STOP=1 -d " + db + " " +
                string.Join(" ", args.Select(a => "\"" + a.Replace("\"", "\\\"") + "\"")))
            { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true };
            using (var p = Process.Start(psi))
            {
                var output = p.StandardOutput.ReadToEndAsync();
                var err = p.StandardError.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0) throw new InvalidOperationException("psql " + string.Join(" ", args) + ": " + err);
                return output.Result;
            }
        }
    }

    [CollectionDefinition("database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture> { }
}
