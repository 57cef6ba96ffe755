/*
 * Checks that ctrlAccountSettings reads stored company settings into the right controls. The
 * constructor sets up the process in order: it loads the EF assembly and fakes the web application
 * paths and HttpContext. It then restores the client configuration, forces the first model load,
 * and restores the configuration again. Finally it inserts a company row with raw SQL. The test
 * stores settings rows and creates the control without its constructor, filling its private fields
 * with bare controls. It then invokes the private CompanySettings with the ids and checks the
 * controls. Dispose deletes the rows and resets the static state.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using Xunit;

// The company settings page (~/ctrl/systemsettings/ctrlAccountSettings.ascx) reads the stored
// settings of tblCompanySettingsMapping by the ids its Page_Load passes by position: each id must
// land in its own control. Written through the SQL Server stand-in that ./start.sh --services starts.
public class ctrl_systemsettings_ctrlAccountSettingsTests : IDisposable
{
    /// <summary>
    /// Connection used by Run for direct SQL, outside the EF model and its configuration.
    /// </summary>
    const string SqlClient = "Data Source=127.0.0.1,1433;Initial Catalog=Ixnerix;User ID=ixnerix;Password=ixnerix";
    /// <summary>
    /// xUnit makes a new instance per test, so each test gets its own company key, which Dispose
    /// deletes again.
    /// </summary>
    readonly string companyId = Guid.NewGuid().ToString();

    public ctrl_systemsettings_ctrlAccountSettingsTests()
    {
        // Loads the assembly by path from the test output folder rather than by name.
        Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(typeof(ctrl_systemsettings_ctrlAccountSettingsTests).Assembly.Location), "System.Data.Entity.dll"));
        // the business layer caches through HttpContext.Current.Cache, whose settings System.Web reads for the
        // application at the test's folder
        AppDomain.CurrentDomain.SetData(".appVPath", "/");
        // The trailing slash keeps the folder a directory path when System.Web combines it with
        // relative paths.
        AppDomain.CurrentDomain.SetData(".appPath", Path.GetDirectoryName(typeof(ctrl_systemsettings_ctrlAccountSettingsTests).Assembly.Location) + "/");
        HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(new StringWriter()));
        ClientConfiguration();
        // A connection-string name, looked up in the configuration that ClientConfiguration has
        // just put back.
        IxnerixEntitiesFactory.ConnectionString = "IxnerixEntities";
        // EF's first model load puts System.Web's configuration back in (Mono): load it here, then the settings again
        LoadModel();
        ClientConfiguration();
        // The insert fills every column it lists, using @id and @now as name-value pairs for Run.
        Run("insert into tblCompany (pkId, Name, createdDate, status, defaultAbsenceOnAllSchemas, fkUnionDealId, futureDaysToShow, exportHogiaAbsenceOb, exportPaXmlForMonthlyWage, exportRegularHours, exportTimklasser, exportObRegularHours, exportObTimklasser) values (@id, 'Inställningsbolaget', @now, 100, '0', 2, 30, '0', '0', '0', '0', '0', '0')",
            "@id", companyId, "@now", DateTime.Now);
    }

    /// <summary>
    /// NoInlining keeps the EF-typed body in its own method, so it is compiled only when called,
    /// after the steps before it.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static void LoadModel()
    {
        // ToList on a Take(1) forces a real query, which loads the model.
        using (var db = IxnerixEntitiesFactory.CreateIxnerixEntities()) System.Linq.Enumerable.ToList(System.Linq.Queryable.Take(db.tblUnionDeal, 1));
    }

    /// <summary>
    /// Inserts one settings row for the test company; a null value is sent as DBNull.Value, since a
    /// parameter whose value is plain null is not supplied to SQL Server.
    /// </summary>
    void Setting(int id, int? valInt, bool? valBool)
    {
        Run("insert into tblCompanySettingsMapping (fkCompanyId, fkSettingsId, val_int, val_bool, createdBy, createdDate, modifiedBy, modifiedDate) values (@c, @s, @i, @b, 'test', @now, 'test', @now)",
            "@c", companyId, "@s", id, "@i", (object)valInt ?? DBNull.Value, "@b", (object)valBool ?? DBNull.Value, "@now", DateTime.Now);
    }

    [Fact]
    public void EachStoredSettingLandsInItsOwnControl()
    {
        Setting(1, null, true);      // use flex
        Setting(3, 900, null);       // max flex saldo
        Setting(8, 450, null);       // minutes per day
        Setting(13, 2, null);        // attest time from: third choice
        Setting(14, 160, null);      // hours per month
        Setting(28, null, false);    // before work start: schedule, not the clock
        Setting(39, 3, null);        // template order: by name

        // GetUninitializedObject runs no constructor or field initializer, so every field starts
        // null. Any field CompanySettings reads must be set below first.
        var control = (ctrl_systemsettings_ctrlAccountSettings)FormatterServices.GetUninitializedObject(typeof(ctrl_systemsettings_ctrlAccountSettings));
        Set(control, "companyManager", CompanyManager.Instance);
        Set(control, "currentCompany", new tblCompany { pkId = companyId });
        foreach (var name in new[] { "useFlexTime", "attestFlexSaldo", "currentUserTop", "seeAllSchedules", "setStartDate", "exportHogiaOB", "sickLeave", "messageSms", "messageMail",
                                     "chkbAttestWarning", "preventSms", "alwaysClockIn", "alwaysClockOut", "exportRegHoursGrosstrans", "exportTimeClassesGrosstrans", "queueMail", "queueSms", "chkbSeeContactInfo" })
            Set(control, name, new HtmlInputCheckBox());
        foreach (var name in new[] { "minFlexSaldo", "maxFlexSaldo", "tbNumberOfDailyMinutes", "tbNumberOfMonthlyHours", "attestWarningHours" })
            Set(control, name, new HtmlInputText());
        foreach (var name in new[] { "getAttestFrom", "inBeforeSchedual", "inAfterSchedual", "outBeforeSchedual", "outAfterSchedual" })
        {
            // Four options "0" to "3" let a stored index select its item. For example, setting 13
            // stored as 2 gives SelectedIndex 2, checked below.
            var select = new HtmlSelect();
            for (int i = 0; i < 4; i++) select.Items.Add(i.ToString());
            Set(control, name, select);
        }
        Set(control, "cbUseOvertime", new CheckBox());
        Set(control, "cbUserCanOvertime", new CheckBox());
        var sortOrder = new RadioButtonList();
        // The stored 3 for setting 39 is expected to select "Namn", the third of these four items.
        foreach (var text in new[] { "Starttid", "Passlängd", "Namn", "Färg" }) sortOrder.Items.Add(text);
        Set(control, "rbEventTemplateSortOrder", sortOrder);

        // the ids in the order Page_Load passes them
        typeof(ctrl_systemsettings_ctrlAccountSettings).GetMethod("CompanySettings", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(control, new object[] { 1, 2, 3, 4, 5, 6, 8, 9, 10, 11, 14, 13, 15, 19, 20, 22, 23, 24, 25, 26, 27, 28, 30, 31, 32, 34, 35, 37, 39, 40, 42, 43 });

        // The assertions cover a checkbox, text values taken straight from val_int, select indexes
        // and the radio choice.
        Assert.True(Get<HtmlInputCheckBox>(control, "useFlexTime").Checked);
        Assert.Equal("900", Get<HtmlInputText>(control, "maxFlexSaldo").Value);
        Assert.Equal("-1200", Get<HtmlInputText>(control, "minFlexSaldo").Value);   // nothing stored: the default
        Assert.Equal("450", Get<HtmlInputText>(control, "tbNumberOfDailyMinutes").Value);
        Assert.Equal("160", Get<HtmlInputText>(control, "tbNumberOfMonthlyHours").Value);
        Assert.Equal(2, Get<HtmlSelect>(control, "getAttestFrom").SelectedIndex);
        Assert.Equal(1, Get<HtmlSelect>(control, "inBeforeSchedual").SelectedIndex);
        Assert.Equal("Namn", Get<RadioButtonList>(control, "rbEventTemplateSortOrder").SelectedValue);
    }

    /// <summary>
    /// The request above makes System.Web answer configuration from a web host that is not there:
    /// put the process (client) configuration back, with this assembly's appSettings in it.
    /// </summary>
    static void ClientConfiguration()
    {
        // Reads ConfigurationManager's private static configSystem, which decides where
        // configuration answers come from.
        var systemField = typeof(System.Configuration.ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
        object system = systemField.GetValue(null);
        // It is replaced only when it is missing or of another type.
        if (system == null || system.GetType().Name != "ClientConfigurationSystem")
        {
            // The true argument allows the non-public constructor.
            system = Activator.CreateInstance(typeof(System.Configuration.ConfigurationManager).Assembly.GetType("System.Configuration.ClientConfigurationSystem"), true);
            systemField.SetValue(null, system);
        }
        // The process configuration lives in a non-public Configuration property of the
        // configuration system.
        var process = (System.Configuration.Configuration)system.GetType().GetProperty("Configuration", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(system);
        // Opens this test assembly's own config file next to the assembly.
        var own = System.Configuration.ConfigurationManager.OpenExeConfiguration(typeof(ctrl_systemsettings_ctrlAccountSettingsTests).Assembly.Location);
        foreach (System.Configuration.KeyValueConfigurationElement setting in own.AppSettings.Settings)
            if (process.AppSettings.Settings[setting.Key] == null) process.AppSettings.Settings.Add(setting.Key, setting.Value);
        foreach (System.Configuration.ConnectionStringSettings connection in own.ConnectionStrings.ConnectionStrings)
            if (process.ConnectionStrings.ConnectionStrings[connection.Name] == null) process.ConnectionStrings.ConnectionStrings.Add(new System.Configuration.ConnectionStringSettings(connection.Name, connection.ConnectionString, connection.ProviderName));
    }

    static void Set(object target, string field, object value)
    {
        // Fields are looked up as non-public instance fields on the control type; a wrong name
        // makes GetField return null and SetValue throw.
        typeof(ctrl_systemsettings_ctrlAccountSettings).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    static T Get<T>(object target, string field)
    {
        return (T)typeof(ctrl_systemsettings_ctrlAccountSettings).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }

    static void Run(string sql, params object[] parameters)
    {
        using (var connection = new SqlConnection(SqlClient))
        using (var command = new SqlCommand(sql, connection))
        {
            // Parameters come as alternating name and value, so the loop steps by two; an odd
            // count throws on the missing value.
            for (int i = 0; i < parameters.Length; i += 2)
                command.Parameters.AddWithValue((string)parameters[i], parameters[i + 1]);
            // The connection is opened only after all parameters are bound, and both objects are
            // disposed after the one statement.
            connection.Open();
            command.ExecuteNonQuery();
        }
    }

    public void Dispose()
    {
        // Settings rows go first because they point at the company through fkCompanyId.
        Run("delete from tblCompanySettingsMapping where fkCompanyId = @id", "@id", companyId);
        Run("delete from tblCompany where pkId = @id", "@id", companyId);
        // Clearing HttpContext.Current and the application path data resets the process-wide state
        // the constructor set.
        HttpContext.Current = null;
        AppDomain.CurrentDomain.SetData(".appVPath", null);
        AppDomain.CurrentDomain.SetData(".appPath", null);
    }
}
