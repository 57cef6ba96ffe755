using System;
using System.Configuration;
using System.IO;
using System.Reflection;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace App_Code.Tests
{
    /// <summary>
    /// The runner's -noappdomain keeps this assembly's .dll.config out of the process
    /// configuration: Set and SetConnectionString put a setting straight into it.
    /// </summary>
    static class TestConfig
    {
        static readonly FieldInfo systemField = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);

        static Configuration Process()
        {
            object system = systemField.GetValue(null);
            if (system == null || system.GetType().Name != "ClientConfigurationSystem")
            {
                system = Activator.CreateInstance(typeof(ConfigurationManager).Assembly.GetType("System.Configuration.ClientConfigurationSystem"), true);
                systemField.SetValue(null, system);
            }
            return (Configuration)system.GetType().GetProperty("Configuration", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(system);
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

        public static void Set(string key, string value)
        {
            var settings = Process().AppSettings.Settings;
            settings.Remove(key);
            settings.Add(key, value);
        }

        public static void SetConnectionString(string name, string value)
        {
            var strings = Process().ConnectionStrings.ConnectionStrings;
            strings.Remove(name);
            strings.Add(new ConnectionStringSettings(name, value));
        }
    }
}
