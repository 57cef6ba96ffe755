using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Ixnerix.DataAccessLayer;
using Xunit;

namespace Ixnerix.Database.Tests
{
    /// <summary>
    /// Builds a database IxnerixDbTests_&lt;process id&gt; from the schema files (as start.sh builds Ixnerix) on the PostgreSQL that
    /// ./start.sh --services runs, and points IxnerixEntitiesFactory at it as Global.asax does.
    /// </summary>
    public class DatabaseFixture
    {
        static readonly string Database = "IxnerixDbTests_" + Process.GetCurrentProcess().Id;

        public DatabaseFixture()
        {
            // The runner's -noappdomain makes its own folder the application base, so the System.Data.Entity.dll with the
            // EF resources (Model/EfResources.targets) beside this assembly is loaded here, before anything needs EF.
            Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(typeof(DatabaseFixture).Assembly.Location), "System.Data.Entity.dll"));
            var root = Path.GetDirectoryName(typeof(DatabaseFixture).Assembly.Location);
            while (!File.Exists(Path.Combine(root, "Ixnerix.sln"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
            var port = Environment.GetEnvironmentVariable("IXNERIX_PG_PORT") ?? "55432";
            // A database of its own each run: the SQL Server stand-in keeps its PostgreSQL connections open, and a
            // database dropped under them breaks its next session. Those of earlier runs go once they are free.
            foreach (var old in Psql(port, "postgres", "-tA", "-c", "select datname from pg_database where datname like 'IxnerixDbTests%'")
                         .Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
                try { Psql(port, "postgres", "-c", "drop database \"" + old.Trim() + "\""); } catch (InvalidOperationException) { }
            Psql(port, "postgres", "-c", "create database \"" + Database + "\"", "-c", "alter database \"" + Database + "\" set search_path = dbo, pg_catalog");
            var files = new[] { Path.Combine(root, "stubs/SqlServerStandIn/tsql-compat.sql") }
                .Concat(Directory.GetFiles(Path.Combine(root, "010_IxnerixDataAccessLayer/Database"), "*.sql").OrderBy(f => f, StringComparer.Ordinal));
            foreach (var f in files) Psql(port, Database, "-f", f);
            LoadConnectionStrings();
            IxnerixEntitiesFactory.ConnectionString = "IxnerixEntities";
            IxnerixEntitiesFactory.ConnectionStringSqlClient = "IxnerixEntities_SqlClient";
            // EF's first model load (res://*) starts System.Web's configuration, which replaces the process
            // configuration (Mono): it is done here, and the settings go back in after it.
            LoadModel();
            LoadConnectionStrings();
        }

        // Apart from the constructor, so that compiling it loads no EF type before the System.Data.Entity above.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void LoadModel()
        {
            using (var db = IxnerixEntitiesFactory.CreateIxnerixEntities()) db.tblUnionDeal.Take(1).ToList();
        }

        /// <summary>
        /// The runner's -noappdomain keeps this assembly's .dll.config out of the process configuration (Mono): its
        /// settings and connection strings are copied into it.
        /// </summary>
        public static void LoadConnectionStrings()
        {
            var systemField = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
            object system = systemField.GetValue(null);
            if (system.GetType().Name != "ClientConfigurationSystem")
            {
                system = Activator.CreateInstance(typeof(ConfigurationManager).Assembly.GetType("System.Configuration.ClientConfigurationSystem"), true);
                systemField.SetValue(null, system);
            }
            var process = (Configuration)system.GetType().GetProperty("Configuration", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(system);
            var own = ConfigurationManager.OpenExeConfiguration(typeof(DatabaseFixture).Assembly.Location);
            var appSettings = ConfigurationManager.AppSettings;
            typeof(System.Collections.Specialized.NameObjectCollectionBase).GetProperty("IsReadOnly", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(appSettings, false);
            foreach (KeyValueConfigurationElement setting in own.AppSettings.Settings)
            {
                appSettings[setting.Key] = setting.Value;
                process.AppSettings.Settings.Remove(setting.Key);
                process.AppSettings.Settings.Add(setting.Key, setting.Value);
            }
            foreach (ConnectionStringSettings cs in own.ConnectionStrings.ConnectionStrings)
                if (process.ConnectionStrings.ConnectionStrings[cs.Name] == null)
                    process.ConnectionStrings.ConnectionStrings.Add(new ConnectionStringSettings(cs.Name, cs.ConnectionString.Replace("Initial Catalog=IxnerixDbTests", "Initial Catalog=" + Database), cs.ProviderName));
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
