/*
 * Checks one company setting end to end. The test makes an employee with a random employee number,
 * puts a shift four days back on Testschema and attests it. It then saves the account settings
 * twice, first with the box off and then on. After each save it reads the box back from the page,
 * reads the stored val_bool from the database, and counts the salary export lines that carry that
 * employee number, which go from 0 to 1. SaveSettings builds each post from a freshly loaded page,
 * so every save sends current hidden fields.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Jobs.Tests
{
    /// <summary>
    /// Data the screens read (04-lookup.sql): a boolean company setting saved on the account settings page (~/konto.aspx,
    /// ctrl/systemsettings/ctrlAccountSettings) is stored as the type it is declared with and read back by the page and
    /// by the salary export it steers.
    /// </summary>
    public class DataTests
    {
        /// <summary>The settings form as the page posts it: its fields, the flex users its script collects into hfUserIds, "Spara".</summary>
        static void SaveSettings(Browser admin, bool regularHoursAsGrosstransaction)
        {
            admin.Get("konto.aspx");
            string box = admin.Field("exportRegHoursGrosstrans");
            // Only checkboxes written with class, value and checked in exactly this order count as
            // chosen flex users; their values go comma-joined into hfUserIds below.
            var flexUsers = Regex.Matches(admin.Html, "<input type=\"checkbox\" class=\"cbFlexUser\" value=\"([^\"]*)\" checked").Cast<Match>().Select(m => m.Groups[1].Value);
            // The box is dropped from the page's fields so that, as in a browser, an unticked box
            // sends nothing and a ticked one sends "on".
            var fields = UsersTests.Form(admin.Html).Where(f => f.Item1 != box).ToList();
            if (regularHoursAsGrosstransaction)
                fields.Add((box, "on"));
            fields.Add((admin.Field("hfUserIds"), string.Join(",", flexUsers)));
            // The button's name with its caption is what tells WebForms which button raised the
            // postback.
            fields.Add((admin.Field("btnSaveInfo"), "Spara"));
            admin.Post(fields.ToArray());
        }

        [Fact]
        public void ARegularHoursGrosstransactionSettingSavedOnTheSettingsPageReadsBackAndSteersThePersonecExport()
        {
            var admin = Company.LogIn().Get("personal.aspx");
            string number = new Random().Next(100000, 999999).ToString(), userName = "data." + Guid.NewGuid().ToString("N").Substring(0, 8);
            admin.Post(("btnAdd", "btnAdd"));
            admin.Post(("tbFirstname", "Dora"), ("tbLastname", "Data"), ("tbUsername", userName), ("tbPassword", "Dora.1977"), ("tbEmail", "dora@example.se"),
                ("tbCellPhone", "0701112233"), ("tbPersonalNumber", "770101"), ("tbPersonalNumber2", "1234"), ("tbExternalEmployeeNumber", number),
                ("ddlLevel", "100"), ("rbUserActive", "rbUserActive"), ("hfId", ""), ("btnUpdate", "btnUpdate"));
            string userId = ScheduleTests.Id("SELECT pkId FROM tblUsers WHERE UserName = @u", ("@u", userName));
            string schemaId = ScheduleTests.Id("SELECT s.pkId FROM tblSchema s JOIN tblStation t ON t.pkId = s.fkStationId WHERE t.fkCompanyId = @c AND s.name = 'Testschema'", ("@c", Company.Id));
            DateTime day = DateTime.Today.AddDays(-4);
            AttestTests.Shift(admin, schemaId, userId, day, "08:00", "16:00");
            AttestTests.Attest(admin, userId, day, "08:00", "16:00", "08:00", "16:00");
            // The window runs from the day before to the day after the attested shift.
            string export = "Export/XMLexport2.aspx?from=" + day.AddDays(-1).ToString("yyyy-MM-dd") + "&to=" + day.AddDays(1).ToString("yyyy-MM-dd") + "&sys=grosstrans&uid=0&un=Standard&sid=-1";
            // Lines are matched on ";" + number + ";" so only this employee's rows in the export
            // count, not rows of other users in the shared company.
            int Rows() => Encoding.UTF8.GetString(admin.Download(export)).Split('\n').Count(line => line.Contains(";" + number + ";"));

            SaveSettings(admin, false);
            // The regex takes the whole input tag whose name ends in $exportRegHoursGrosstrans, so
            // "checked" is looked for only in that box.
            Assert.DoesNotContain("checked", Regex.Match(admin.Get("konto.aspx").Html, "<input[^>]*\\$exportRegHoursGrosstrans\"[^>]*>").Value);
            Assert.Equal(false, Db.Row("SELECT val_bool FROM tblCompanySettingsMapping WHERE fkCompanyId = @c AND fkSettingsId = 35", ("@c", Company.Id))[0]);
            Assert.Equal(0, Rows());

            SaveSettings(admin, true);
            Assert.Contains("checked", Regex.Match(admin.Get("konto.aspx").Html, "<input[^>]*\\$exportRegHoursGrosstrans\"[^>]*>").Value);
            Assert.Equal(true, Db.Row("SELECT val_bool FROM tblCompanySettingsMapping WHERE fkCompanyId = @c AND fkSettingsId = 35", ("@c", Company.Id))[0]);
            Assert.Equal(1, Rows());
        }
    }
}
