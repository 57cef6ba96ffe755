using System;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using Ixnerix.DataAccessLayer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the tests need beside the program, as ./start.sh --services runs it: the stand-ins (their files under
/// $IXNERIX_RUN/outside) and a database IxnerixOutsideTests_<hash> built from the schema files, with a company, two users and
/// an event in it; this assembly's app.config settings are put into the process configuration.
/// </summary>
public class Services
{
    public static readonly string Data = Path.Combine(Environment.GetEnvironmentVariable("IXNERIX_RUN") ?? "/tmp/ixnerix", "outside");
    public readonly string CompanyId = Guid.NewGuid().ToString(), Anna = Guid.NewGuid().ToString(), Bo = Guid.NewGuid().ToString(), EventId = Guid.NewGuid().ToString();
    public readonly DateTime EventStart = DateTime.Today.AddDays(3).AddHours(8);

    public Services()
    {
        string bin = Path.GetDirectoryName(typeof(Services).Assembly.Location);
        // The System.Data.Entity.dll with the EF resources (010 Model/EfResources.targets) beside this assembly.
        Assembly.LoadFrom(Path.Combine(bin, "System.Data.Entity.dll"));
        string root = bin;
        while (!File.Exists(Path.Combine(root, "Ixnerix.sln"))) root = Path.GetDirectoryName(root);
        string port = Environment.GetEnvironmentVariable("IXNERIX_PG_PORT") ?? "55432";
        string[] files = new[] { Path.Combine(root, "stubs/SqlServerStandIn/tsql-compat.sql") }
            .Concat(Directory.GetFiles(Path.Combine(root, "010_IxnerixDataAccessLayer/Database"), "*.sql").OrderBy(f => f, StringComparer.Ordinal)).ToArray();
        // One database per version of the schema files, built once: dropping one the SQL Server stand-in still holds
        // connections to would break them.
        string db = "IxnerixOutsideTests_" + BitConverter.ToString(MD5.Create().ComputeHash(files.SelectMany(File.ReadAllBytes).ToArray()), 0, 4).Replace("-", "");
        if (Psql(port, "postgres", "-tAc", "select 1 from pg_database where datname = '" + db + "'").Trim() != "1")
        {
            Psql(port, "postgres", "-c", "drop database if exists \"" + db + "_load\"", "-c", "create database \"" + db + "_load\"",
                 "-c", "alter database \"" + db + "_load\" set search_path = dbo, pg_catalog");
            foreach (string f in files) Psql(port, db + "_load", "-f", f);
            Psql(port, "postgres", "-c", "alter database \"" + db + "_load\" rename to \"" + db + "\"");
            foreach (string old in Psql(port, "postgres", "-tAc", "select datname from pg_database where datname like 'IxnerixOutsideTests%' and datname <> '" + db + "'")
                     .Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
                try { Psql(port, "postgres", "-c", "drop database \"" + old + "\""); } catch (InvalidOperationException) { } // still in use: left for a later run
        }
        LoadConfig(db);
        IxnerixEntitiesFactory.ConnectionString = "IxnerixEntities";
        IxnerixEntitiesFactory.ConnectionStringSqlClient = "IxnerixEntities_SqlClient";
        Seed();
    }

    /// <summary>A method of its own, so that EF is first touched after the LoadFrom above.</summary>
    void Seed()
    {
        using (var db = IxnerixEntitiesFactory.CreateIxnerixEntities())
        {
            var company = new tblCompany { pkId = CompanyId, Name = "Testföretaget", createdDate = DateTime.Now, status = 2, fkUnionDealId = 1 };
            db.AddTotblCompany(company);
            db.AddTotblUsers(new tblUsers { pkId = Anna, UserName = "anna" + CompanyId.Substring(0, 4), Password = "x", FirstName = "Anna", LastName = "Berg", LastLogin = DateTime.Now, workMinutesPerDay = 480, tblCompany = company });
            db.AddTotblUsers(new tblUsers { pkId = Bo, UserName = "bo" + CompanyId.Substring(0, 4), Password = "x", FirstName = "Bo", LastName = "Ek", LastLogin = DateTime.Now, workMinutesPerDay = 480, tblCompany = company });
            var schema = new tblSchema { pkId = Guid.NewGuid().ToString(), name = "Schema", active = true, IsEnabled = true, CreateDate = DateTime.Now, ModifyDate = DateTime.Now,
                                         PublishedStartDate = DateTime.Today, PublishedStopDate = DateTime.Today.AddYears(1) };
            var type = new tblEventType { pkId = Guid.NewGuid().ToString(), Name = "Dag", isActive = true, CreateDate = DateTime.Now, ModifyDate = DateTime.Now, tblCompany = company, tblSchema = schema };
            db.AddTotblEvent(new tblEvent { pkId = EventId, dateStart = EventStart, dateEnd = EventStart.AddHours(8), CreateDate = DateTime.Now, ModifyDate = DateTime.Now,
                                            tblSchema = schema, tblEventType = type, tblUsersReference = { EntityKey = new EntityKey("IxnerixEntities.tblUsers", "pkId", Bo) } });
            db.SaveChanges();
        }
    }

    /// <summary>The runner's -noappdomain keeps this assembly's .dll.config out of the process configuration (Mono), which
    /// the test assemblies of one run share: its settings replace those there.</summary>
    static void LoadConfig(string db)
    {
        // System.Web puts its own configuration system in place when first used: let it do so before.
        System.Web.Configuration.WebConfigurationManager.GetSection("system.web/httpRuntime");
        var field = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
        object system = field.GetValue(null);
        if (system == null || system.GetType().Name != "ClientConfigurationSystem")
        {
            system = Activator.CreateInstance(typeof(ConfigurationManager).Assembly.GetType("System.Configuration.ClientConfigurationSystem"), true);
            field.SetValue(null, system);
        }
        var process = (Configuration)system.GetType().GetProperty("Configuration", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(system);
        var own = ConfigurationManager.OpenExeConfiguration(typeof(Services).Assembly.Location);
        foreach (KeyValueConfigurationElement s in own.AppSettings.Settings)
        {
            process.AppSettings.Settings.Remove(s.Key);
            process.AppSettings.Settings.Add(s.Key, s.Value);
        }
        foreach (ConnectionStringSettings cs in own.ConnectionStrings.ConnectionStrings)
        {
            process.ConnectionStrings.ConnectionStrings.Remove(cs.Name);
            process.ConnectionStrings.ConnectionStrings.Add(new ConnectionStringSettings(cs.Name, cs.ConnectionString.Replace("IxnerixOutsideTests", db), cs.ProviderName));
        }
    }

    static string Psql(string port, string db, params string[] args)
    {
        var psi = new ProcessStartInfo("psql", "-h 127.0.0.1 -p " + port + " -U postgres -X -q -v ON_ERROR_STOP=1 -d " + db + " " +
            string.Join(" ", args.Select(a => "\"" + a.Replace("\"", "\\\"") + "\"")))
        { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true };
        using (var p = Process.Start(psi))
        {
            string err = p.StandardError.ReadToEnd();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            if (p.ExitCode != 0) throw new InvalidOperationException("psql " + string.Join(" ", args) + ": " + err);
            return output;
        }
    }

    /// <summary>The file a stand-in kept under Data/dir whose text holds mark.</summary>
    public static string Kept(string dir, string mark, System.Text.Encoding encoding)
    {
        return Directory.GetFiles(Path.Combine(Data, dir)).Select(f => File.ReadAllText(f, encoding)).Single(t => t.Contains(mark));
    }
}

[CollectionDefinition("services")]
public class ServicesCollection : ICollectionFixture<Services> { }
