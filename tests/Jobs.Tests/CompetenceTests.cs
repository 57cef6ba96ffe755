/*
 * Drives the competence screens through Browser postbacks and page methods, then checks what they
 * stored with Db. The first test takes an admin, company id and browser from ScheduleTests.Admin
 * and makes a competence held by a new employee. It reads the competence back on the list, then
 * books a shift for Person 1 on Testschema and asks the competence check and list about that
 * shift's event type. The second test works in the shared Company: it gives a fresh competence to
 * a new employee, then saves the user form again with no competence ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Jobs.Tests
{
    /// <summary>A competence made on ~/kompetenser.aspx (ctrl/comptence/ctrlCompetence), given to an employee, lacked by staff with a template's coming shifts, taken away on the user form.</summary>
    public class CompetenceTests
    {
        [Fact]
        public void AdminMakesACompetenceAndGivesItToAnEmployee()
        {
            var (b, companyId, _) = ScheduleTests.Admin();
            var (_, userId) = UsersTests.NewEmployee(b, "Bertil", "0707654321");

            // btnAdd opens an empty form; the second post fills it, with hfId empty for a new row
            // and the employee's id as the only holder.
            b.Get("kompetenser.aspx").Post(("btnAdd", "btnAdd"));
            b.Post(("tbName", "Truckkort"), ("tbAlias", "Får köra truck"), ("hfctrlUserSelectUserIds", userId), ("hfId", ""), ("btnUpdate", "btnUpdate"));

            var competence = Db.Row("SELECT pkId, description FROM tblCompetence WHERE competenceName = 'Truckkort' AND fkCompanyId = @c", ("@c", companyId));
            Assert.Equal("Får köra truck", competence[1]);
            var given = Db.Row("SELECT hasCompetence FROM tblUserCompetence WHERE fkUserId = @u AND fkCompetenceId = @k", ("@u", userId), ("@k", competence[0]));
            // given?[0] turns a missing row (Row returns null) into a failed assertion instead of
            // a NullReferenceException.
            Assert.Equal(true, given?[0]);
            UsersTests.Pick(b.Get("kompetenser.aspx"), competence[0].ToString());     // the list shows it; picked, it shows its holders
            Assert.Contains("value=\"Truckkort\"", b.Html);
            Assert.Matches("hfctrlUserSelectUserIds\" value=\"" + userId + "\"", b.Html);

            // a coming shift of the wizard's Person 1, who has no competence at all: the template's check and list show him lacking it
            b.SetCookie("SelectedSchema", ScheduleTests.Id("SELECT s.pkId FROM tblSchema s JOIN tblStation t ON t.pkId = s.fkStationId WHERE t.fkCompanyId = @c AND s.name = 'Testschema'", ("@c", companyId)));
            string person = ScheduleTests.Id("SELECT pkId FROM tblUsers WHERE FirstName = 'Person' AND LastName = '1' AND fkCompanyId = @c", ("@c", companyId));
            // The answer begins with "ok_", as the invoice tests assert, so Substring(3) leaves
            // the new event's id.
            string eventId = ((string)b.PageMethod(ScheduleTests.Proxy + "CreateOrUpdateEvent", new { eventInfo = ScheduleTests.Shift(person, ScheduleTests.Monday, "16:00", "22:00", "Kväll") })).Substring(3);
            string typeId = ScheduleTests.Id("SELECT fkEventTypeId FROM tblEvent WHERE pkId = @e", ("@e", eventId));
            const string page = "ctrl/competence/CompetenceUnauthorizedUsersByEventType.aspx";
            Assert.Equal(1, ((Dictionary<string, object>)b.PageMethod(page + "/CheckUsersForEventType", new { eventTypeId = typeId, competenceId = competence[0].ToString() }))["ID"]);
            Assert.Contains("Person 1", b.Get(page + "?e=" + typeId + "&c=" + competence[0]).Text);
        }

        [Fact]
        public void ACompetenceUntickedOnTheUserFormIsTakenAway()
        {
            var admin = Company.LogIn();
            // A random phone number and a random competence name keep this run's rows apart in the
            // shared company, and the final query finds the competence by that name.
            var (_, userId) = UsersTests.NewEmployee(admin, "Tage", "0708" + new Random().Next(100000, 999999));
            string name = "HLR " + Guid.NewGuid().ToString("N").Substring(0, 6);
            admin.Get("kompetenser.aspx").Post(("btnAdd", "btnAdd"));
            admin.Post(("tbName", name), ("tbAlias", ""), ("hfctrlUserSelectUserIds", userId), ("hfId", ""), ("btnUpdate", "btnUpdate"));

            UsersTests.Pick(admin.Get("personal.aspx"), userId);
            Assert.Matches("hfctrlCompetenceListSelectCompIds\" value=\"\\d+\"", admin.Html);    // the user form shows it ticked
            var form = UsersTests.Form(admin.Html);
            // Post keeps only the last value sent for a name, so the empty id list, resolved to
            // its full field name, replaces the ticked one the form carried.
            admin.Post(form.Concat(new[] { ("hfctrlCompetenceListSelectCompIds", ""), ("btnUpdate", "btnUpdate") }).ToArray());

            // The row is expected to stay with hasCompetence false; if it were deleted, Row would
            // return null and indexing it would throw.
            Assert.Equal(false, Db.Row("SELECT uc.hasCompetence FROM tblUserCompetence uc JOIN tblCompetence c ON c.pkId = uc.fkCompetenceId WHERE uc.fkUserId = @u AND c.competenceName = @n",
                ("@u", userId), ("@n", name))[0]);
        }
    }
}
