using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Jobs.Tests
{
    /// <summary>The company's settings on ~/konto.aspx (ctrl/systemsettings/ctrlAccountSettings): changed, saved, read back.</summary>
    public class SettingsTests
    {
        [Fact]
        public void AdminSavesCompanySettingsAndReadsThemBack()
        {
            var (b, companyId, _) = ScheduleTests.Admin();
            var form = UsersTests.Form(b.Get("konto.aspx").Html).ToDictionary(f => f.Item1, f => f.Item2);
            string minutes = b.Field("tbNumberOfDailyMinutes"), days = b.Field("tbNumberOfFutureDays"), flex = b.Field("useFlexTime"),
                all = b.Field("seeAllSchedules"), sort = b.Field("rbEventTemplateSortOrder"), attest = b.Field("getAttestFrom");
            Assert.Equal("480", form[minutes]);
            Assert.True(form.ContainsKey(all));
            Assert.False(form.ContainsKey(flex));

            form[minutes] = "450";
            form[days] = "30";
            form[flex] = "on";
            form.Remove(all);
            form[sort] = "Namn";
            string third = Regex.Matches(Regex.Match(b.Html, "(?s)<select[^>]*getAttestFrom\"[^>]*>.*?</select>").Value, "value=\"([^\"]*)\"")[2].Groups[1].Value;
            form[attest] = third;                                                               // the third place to take attest time from
            b.Post(form.Select(f => (f.Key, f.Value)).Concat(new[] { (b.Field("btnSaveInfo"), "Spara") }).ToArray());

            var read = UsersTests.Form(b.Get("konto.aspx").Html).ToDictionary(f => f.Item1, f => f.Item2);
            Assert.Equal(new[] { "450", "30", "on", "Namn", third }, new[] { read[minutes], read[days], read[flex], read[sort], read[attest] });
            Assert.False(read.ContainsKey(all));
            Assert.Equal(30, Db.Row("SELECT futureDaysToShow FROM tblCompany WHERE pkId = @c", ("@c", companyId))[0]);
        }
    }
}
