using System;
using Xunit;

namespace Jobs.Tests
{
    /// <summary>A competence made on ~/kompetenser.aspx (ctrl/comptence/ctrlCompetence) and given to an employee.</summary>
    public class CompetenceTests
    {
        [Fact]
        public void AdminMakesACompetenceAndGivesItToAnEmployee()
        {
            var (b, companyId, _) = ScheduleTests.Admin();
            var (_, userId) = UsersTests.NewEmployee(b, "Bertil", "0707654321");

            b.Get("kompetenser.aspx").Post(("btnAdd", "btnAdd"));
            b.Post(("tbName", "Truckkort"), ("tbAlias", "Får köra truck"), ("hfctrlUserSelectUserIds", userId), ("hfId", ""), ("btnUpdate", "btnUpdate"));

            var competence = Db.Row("SELECT pkId, description FROM tblCompetence WHERE competenceName = 'Truckkort' AND fkCompanyId = @c", ("@c", companyId));
            Assert.Equal("Får köra truck", competence[1]);
            var given = Db.Row("SELECT hasCompetence FROM tblUserCompetence WHERE fkUserId = @u AND fkCompetenceId = @k", ("@u", userId), ("@k", competence[0]));
            Assert.Equal(true, given?[0]);
            UsersTests.Pick(b.Get("kompetenser.aspx"), competence[0].ToString());     // the list shows it; picked, it shows its holders
            Assert.Contains("value=\"Truckkort\"", b.Html);
            Assert.Matches("hfctrlUserSelectUserIds\" value=\"" + userId + "\"", b.Html);
        }
    }
}
