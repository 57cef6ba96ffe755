using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Web;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Mono's configuration outside a web host, shared by the test projects that reach the DAL: the runner's
/// -noappdomain keeps the test assembly's .dll.config out of the process configuration, and System.Web's
/// HttpRequest swaps in the hosted web configuration, which fails without a host. Load puts the process
/// (client) configuration back and copies the test assembly's appSettings into it; Set and
/// SetConnectionString put a setting straight into it.
/// </summary>
static class TestConfig
{
    static readonly FieldInfo systemField = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);

    // Loaded before any test touches an EF type, so each test class whose code reaches the DAL (even DBErrorLog)
    // only has to name TestConfig first.
    static TestConfig()
    {
        UseBinEntityFramework();
    }

    public static Configuration Process()
    {
        object system = systemField.GetValue(null);
        if (system == null || system.GetType().Name != "ClientConfigurationSystem")
        {
            system = Activator.CreateInstance(typeof(ConfigurationManager).Assembly.GetType("System.Configuration.ClientConfigurationSystem"), true);
            systemField.SetValue(null, system);
        }
        return (Configuration)system.GetType().GetProperty("Configuration", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(system);
    }

    public static void Load()
    {
        var process = Process();
        var own = ConfigurationManager.OpenExeConfiguration(typeof(TestConfig).Assembly.Location);
        foreach (KeyValueConfigurationElement setting in own.AppSettings.Settings)
            if (process.AppSettings.Settings[setting.Key] == null) process.AppSettings.Settings.Add(setting.Key, setting.Value);
    }

    /// <summary>
    /// The System.Data.Entity.dll beside this assembly (the DAL build's copy with EF's resources) is loaded before
    /// anything needs EF, as the web bin's copy is; the runner's -noappdomain would otherwise bind the GAC's, for
    /// every test assembly of the run. Call it from a constructor, before the test touches an EF type.
    /// </summary>
    public static void UseBinEntityFramework()
    {
        Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(typeof(TestConfig).Assembly.Location), "System.Data.Entity.dll"));
    }

    /// <summary>Adds or replaces one setting; null removes it.</summary>
    public static void Set(string key, string value)
    {
        var settings = Process().AppSettings.Settings;
        settings.Remove(key);
        if (value != null) settings.Add(key, value);
    }

    public static void SetConnectionString(string name, string value)
    {
        var strings = Process().ConnectionStrings.ConnectionStrings;
        strings.Remove(name);
        strings.Add(new ConnectionStringSettings(name, value));
    }

    /// <summary>A request context for code that reads HttpContext.Current.</summary>
    public static void NewRequest()
    {
        HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(new StringWriter()));
        Load();
    }
}
