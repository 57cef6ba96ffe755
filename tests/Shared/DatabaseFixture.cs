using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Ixnerix.DataAccessLayer;
using Xunit;

/// <summary>
/// A database of the test assembly's own, &lt;its app.config's Initial Catalog&gt;_&lt;process id&gt;, built from the schema
/// files (as start.sh builds Ixnerix) on the PostgreSQL of ./start.sh --services, reached through the SQL Server
/// stand-in, with IxnerixEntitiesFactory pointed at it as Global.asax does.
/// </summary>
public class DatabaseFixture
{
    static readonly Configuration own = ConfigurationManager.OpenExeConfiguration(typeof(DatabaseFixture).Assembly.Location);
    static readonly string Catalog = Regex.Match(own.ConnectionStrings.ConnectionStrings["IxnerixEntities_SqlClient"].ConnectionString, @"Initial Catalog=(\w+)").Groups[1].Value;
    static readonly string Database = Catalog + "_" + Process.GetCurrentProcess().Id;

    public DatabaseFixture()
    {
        TestConfig.Load();
        var root = Path.GetDirectoryName(typeof(DatabaseFixture).Assembly.Location);
        while (!File.Exists(Path.Combine(root, "Ixnerix.sln"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
        var port = Environment.GetEnvironmentVariable("IXNERIX_PG_PORT") ?? "55432";
        // A database of its own each run: the SQL Server stand-in keeps its PostgreSQL connections open, and a
        // database dropped under them breaks its next session. Those of earlier runs go once they are free.
        foreach (var old in Psql(port, "postgres", "-tA", "-c", "select datname from pg_database where datname like '" + Catalog + "%'")
                     .Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
            try { Psql(port, "postgres", "-c", "drop database \"" + old.Trim() + "\""); } catch (InvalidOperationException) { }
        Psql(port, "postgres", "-c", "create database \"" + Database + "\"", "-c", "alter database \"" + Database + "\" set search_path = dbo, pg_catalog");
        var files = new[] { Path.Combine(root, "stubs/SqlServerStandIn/tsql-compat.sql") }
            .Concat(Directory.GetFiles(Path.Combine(root, "010_IxnerixDataAccessLayer/Database"), "*.sql").OrderBy(f => f, StringComparer.Ordinal));
        foreach (var f in files) Psql(port, Database, "-f", f);
        LoadConfig();
        IxnerixEntitiesFactory.ConnectionString = "IxnerixEntities";
        IxnerixEntitiesFactory.ConnectionStringSqlClient = "IxnerixEntities_SqlClient";
        // EF's first model load (res://*) starts System.Web's configuration, which replaces the process
        // configuration (Mono): it is done here, and the settings go back in after it.
        LoadModel();
        LoadConfig();
    }

    // Apart from the constructor, so that compiling it loads no EF type before TestConfig has loaded the bin's
    // System.Data.Entity.
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static void LoadModel()
    {
        using (var db = IxnerixEntitiesFactory.CreateIxnerixEntities()) db.tblUnionDeal.Take(1).ToList();
    }

    /// <summary>
    /// The runner's -noappdomain keeps this assembly's .dll.config out of the process configuration (Mono): its
    /// settings and connection strings (pointed at this run's database) are copied into it.
    /// </summary>
    public static void LoadConfig()
    {
        TestConfig.Load();
        var appSettings = ConfigurationManager.AppSettings;
        typeof(System.Collections.Specialized.NameObjectCollectionBase).GetProperty("IsReadOnly", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(appSettings, false);
        foreach (KeyValueConfigurationElement setting in own.AppSettings.Settings)
            appSettings[setting.Key] = setting.Value;
        var process = TestConfig.Process();
        foreach (ConnectionStringSettings cs in own.ConnectionStrings.ConnectionStrings)
            if (process.ConnectionStrings.ConnectionStrings[cs.Name] == null)
                process.ConnectionStrings.ConnectionStrings.Add(new ConnectionStringSettings(cs.Name, cs.ConnectionString.Replace("Initial Catalog=" + Catalog, "Initial Catalog=" + Database), cs.ProviderName));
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
