using System;
using System.Configuration;
using System.Reflection;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Ixnerix.BusinessLogic.Tests
{
    /// <summary>
    /// The runner's -noappdomain keeps this assembly's .dll.config out of the process
    /// configuration: Load copies its appSettings in, Set adds or replaces one setting.
    /// </summary>
    static class TestConfig
    {
        // The System.Data.Entity.dll with the EF resources beside this assembly (Model/EfResources.targets of the
        // DAL): loaded before any test touches an EF type, since the runner's folder is the application base. So each
        // test class whose code reaches the DAL (even DBErrorLog) calls TestConfig.Load() in its constructor.
        static TestConfig()
        {
            Assembly.LoadFrom(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(TestConfig).Assembly.Location), "System.Data.Entity.dll"));
        }

        static readonly FieldInfo systemField = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);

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

        public static void Set(string key, string value)
        {
            var settings = Process().AppSettings.Settings;
            settings.Remove(key);
            if (value != null) settings.Add(key, value);
        }
    }
}
