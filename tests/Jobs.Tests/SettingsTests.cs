/*
 * Round-trips settings forms. The account test reads the rendered form into a name-to-value map,
 * changes values, posts the whole map back with the save button, then reads the page and the
 * database again. Field names are resolved through b.Field rather than written out. The
 * own-settings test shows that a password pair that does not match blocks the whole save, while an
 * empty pair saves the rest and keeps the old password.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Jobs.Tests
{
    /// <summary>The company's settings on ~/konto.aspx (ctrl/systemsettings/ctrlAccountSettings): changed, saved, read back; a user's own settings.</summary>
    public class SettingsTests
    {
        [Fact]
        public void AdminSavesCompanySettingsAndReadsThemBack()
        {
            var (b, companyId, _) = ScheduleTests.Admin();
            // In this map an unchecked box has no entry. Checking one means adding "on", and
            // clearing one means removing its key.
            var form = UsersTests.Form(b.Get("konto.aspx").Html).ToDictionary(f => f.Item1, f => f.Item2);
            string minutes = b.Field("tbNumberOfDailyMinutes"), days = b.Field("tbNumberOfFutureDays"), flex = b.Field("useFlexTime"),
                all = b.Field("seeAllSchedules"), sort = b.Field("rbEventTemplateSortOrder"), attest = b.Field("getAttestFrom");
            // 480 minutes, eight hours, is the value the form shows before any change.
            Assert.Equal("480", form[minutes]);
            Assert.True(form.ContainsKey(all));
            Assert.False(form.ContainsKey(flex));

            form[minutes] = "450";
            form[days] = "30";
            form[flex] = "on";
            form.Remove(all);
            form[sort] = "Namn";
            // The option at index 2 of the getAttestFrom select is taken from the page, so the
            // test does not depend on fixed option values.
            string third = Regex.Matches(Regex.Match(b.Html, "(?s)<select[^>]*getAttestFrom\"[^>]*>.*?</select>").Value, "value=\"([^\"]*)\"")[2].Groups[1].Value;
            form[attest] = third;                                                               // the third place to take attest time from
            // The whole map is posted with the save button added, so fields the test did not touch
            // keep their values.
            b.Post(form.Select(f => (f.Key, f.Value)).Concat(new[] { (b.Field("btnSaveInfo"), "Spara") }).ToArray());

            var read = UsersTests.Form(b.Get("konto.aspx").Html).ToDictionary(f => f.Item1, f => f.Item2);
            Assert.Equal(new[] { "450", "30", "on", "Namn", third }, new[] { read[minutes], read[days], read[flex], read[sort], read[attest] });
            Assert.False(read.ContainsKey(all));
            // The saved number of future days is also checked in tblCompany, where it reads back
            // as an int.
            Assert.Equal(30, Db.Row("SELECT futureDaysToShow FROM tblCompany WHERE pkId = @c", ("@c", companyId))[0]);
        }

        /// <summary>Own settings (~/installningar.aspx): a repeat that differs is refused; saved with the password boxes empty, the password stays.</summary>
        [Fact]
        public void OwnSettingsSavedWithoutANewPasswordKeepTheLogin()
        {
            // A random six-digit tail lowers the chance of two runs sharing a cell phone number.
            var (userName, userId) = UsersTests.NewEmployee(Company.LogIn(), "Sven", "0708" + new Random().Next(100000, 999999));
            var b = JobTests.LogIn(userName, "Bertil.77").Get("installningar.aspx");

            // tbPass and tbPass1 differ, so the whole save is refused and the new phone number
            // must not reach the database.
            b.Post(("tbPass", "Nytt.Lösen7"), ("tbPass1", "Nytt.Lösen8"), ("tbPassOld", "Bertil.77"), ("tbMob", "0709998866"), ("btnUpdate", "Spara"));
            Assert.Contains("Lösenorden matchar inte.", b.Text);
            Assert.NotEqual("0709998866", Db.Row("SELECT cellPhone FROM tblUsersExtended WHERE fkUserId = @u", ("@u", userId))[0]);

            // With no password fields the post saves the phone alone.
            b.Post(("tbMob", "0709998866"), ("btnUpdate", "Spara"));
            Assert.Contains("Inställningarna är nu ändrade.", b.Text);
            Assert.Equal("0709998866", Db.Row("SELECT cellPhone FROM tblUsersExtended WHERE fkUserId = @u", ("@u", userId))[0]);
            // Logging in with the old password still reaches the admin start page, so the password
            // was kept.
            Assert.EndsWith("/adminStart.aspx", JobTests.LogIn(userName, "Bertil.77").Url.AbsolutePath);
        }
    }
}
