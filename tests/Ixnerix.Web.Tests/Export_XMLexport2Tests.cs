/*
 * Checks the Personec gross-transaction text that the Export_XMLexport2 page writes to a stream.
 * The page can only be built once the process configuration holds the AES settings, so the
 * constructor places them there through reflection before each test.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Text;
using Xunit;
using static Ixnerix.BusinessLogic.Export.ExportXML.Personec;

public class Export_XMLexport2Tests
{
    /// <summary>
    /// ConfigurationManager's private static configSystem is replaced only when it is missing or of
    /// another type, so an existing client system is reused.
    /// </summary>
    public Export_XMLexport2Tests()
    {
        // the page holds SchemaManager, whose UserManger makes a SimpleAes: test-only key and IV,
        // put into the process configuration (the runner's -noappdomain keeps app.config out)
        FieldInfo field = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
        object system = field.GetValue(null);
        if (system == null || system.GetType().Name != "ClientConfigurationSystem")
        {
            // The type is internal and its constructor is non-public, hence the true passed to
            // CreateInstance.
            system = Activator.CreateInstance(typeof(ConfigurationManager).Assembly.GetType("System.Configuration.ClientConfigurationSystem"), true);
            field.SetValue(null, system);
        }
        // The settings collection comes from the system's internal Configuration property.
        var settings = ((Configuration)system.GetType().GetProperty("Configuration", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(system)).AppSettings.Settings;
        // The keys are added only when absent, so a later test instance leaves the first values in
        // place.
        if (settings["SimpleAesKey"] == null) settings.Add("SimpleAesKey", "kQMsm/nIU0AzwIrKDb3nptYaCKuTGDb/OtihALJ8eBC=");
        if (settings["SimpleAesVector"] == null) settings.Add("SimpleAesVector", "Lc+GBbPhBtwYmmfo724RAQ==");
    }

    // The Personec gross-transaction file (sys=grosstrans): a header whose row count includes
    // itself, then one row per transaction with every field ended by ";".
    [Fact]
    public void GrossTransactionFile_HeaderCountsItself_OneRowPerTransaction()
    {
        var page = new Export_XMLexport2();
        var trans = new Grosstransaction
        {
            SocialSecurityNumber = "19700101-1234",
            ExternalEmployeeNumber = "17",
            StartDate = new DateTime(2024, 3, 4),
            EndDate = new DateTime(2024, 3, 4),
            TimeCode = "310",
            Amount = 7.5m,
            Account = ""
        };
        var ms = new MemoryStream();

        // Two identical transactions should give a header line and then two equal rows.
        page.CreateGrosstransactionTxt(ms, new List<Grosstransaction> { trans, trans });

        // The text is decoded as code page 1252 and its line ends are normalised. The trailing
        // line break leaves an empty last element, which is why four elements are expected.
        string[] lines = Encoding.GetEncoding(1252).GetString(ms.ToArray()).Replace("\r\n", "\n").Split('\n');
        // The header's second field is 3: two transaction rows plus the header itself.
        Assert.StartsWith("7047;3;0;", lines[0]);
        // The date is written in the current culture's short date form, so the expected text is
        // built the same way.
        Assert.StartsWith("19700101-1234;17;0;" + new DateTime(2024, 3, 4).ToShortDateString() + ";", lines[1]);
        Assert.Contains(";310;", lines[1]);
        Assert.EndsWith(";", lines[1]);
        Assert.Equal(lines[1], lines[2]);
        Assert.Equal(4, lines.Length);
    }
}
