using System;
using System.Configuration;
using System.Reflection;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Ixnerix.BusinessObject.Tests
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
