/*
 * These tests check which modules a company has: they read the table on moduler.aspx and the links
 * in its menus. They sign up a company with JobTests.SignUp and log in with its admin. Between
 * cuts one menu out of the page, so a link found elsewhere on the page cannot pass a check. The
 * second test switches off one product mapping in the database and resets the company cache before
 * logging in, and it must do both in that order.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Jobs.Tests
{
    /// <summary>
    /// Per-company modules (tblProductMapping, IxbeDex.CurrentCompany.CurrentProducts/Display*, the menus' ModuleId in
    /// ~/site.config): a trial company from the sign-up wizard gets the wizard's modules and no others.
    /// </summary>
    public class ModuleTests
    {
        /// <summary>
        /// Returns the text from the first occurrence of from up to, but not including, the first
        /// to after it. For "a&lt;x&gt;b&lt;/ul&gt;" with from "&lt;x&gt;": i is 1, "&lt;/ul&gt;"
        /// is at 5, and the result is "&lt;x&gt;b". A missing to gives -1, and then Substring
        /// throws.
        /// </summary>
        static string Between(string html, string from, string to)
        {
            int i = html.IndexOf(from);
            Assert.True(i >= 0, "no " + from);
            return html.Substring(i, html.IndexOf(to, i) - i);
        }

        [Fact]
        public void TrialCompanySeesTheWizardsModulesAndNotTheOthers()
        {
            var (_, _, adminName) = JobTests.SignUp();
            var b = JobTests.LogIn(adminName, JobTests.Password);

            b.Get("moduler.aspx");
            // Each two-cell row has every tag replaced by a space and is then trimmed. "<tr
            // class=\"a\"><td>Tidrapport</td><td>Aktiv</td></tr>" becomes "Tidrapport  Aktiv",
            // which is why the expected rows have two spaces.
            string[] rows = Regex.Matches(b.Html, "<tr class=\"[^\"]*\"><td>[^<]*</td><td>[^<]*</td></tr>").Cast<Match>().Select(m => Regex.Replace(m.Value, "<[^>]+>", " ").Trim()).ToArray();
            Assert.Contains("Stämpelklocka och personalliggare  Aktiv", rows);   // the wizard's products
            Assert.Contains("Tidrapport  Aktiv", rows);
            Assert.Contains("Schemaplanering  Aktiv", rows);
            Assert.Contains("Tidbank  Ej aktiv", rows);
            Assert.Contains("Ekonomi  Ej aktiv", rows);
            Assert.Contains("Taxi och bokningsbara objekt  Ej aktiv", rows);

            // The top menu runs from "mainmenu" to the first "</ul>" after it.
            string top = Between(b.Html, "mainmenu", "</ul>");
            Assert.Contains("href=\"meny40.aspx\"", top);
            Assert.DoesNotContain("href=\"meny60.aspx\"", top);                  // Kunder och projekt (6)
            Assert.DoesNotContain("href=\"meny80.aspx\"", top);                  // Taxi (15)

            b.Get("omsattning.aspx");
            // Only the accordion side menu of the report page is searched, ending where the mini
            // version of that menu starts.
            string reports = Between(b.Html, "class=\"accordionMenu\"", "class=\"accordionMenuMini\"");
            Assert.Contains("href=\"attest.aspx\"", reports);
            Assert.Contains("href=\"omsattning.aspx\"", reports);
            Assert.DoesNotContain("href=\"tidbank.aspx\"", reports);              // 17
            Assert.DoesNotContain("href=\"ekonomi.aspx\"", reports);              // 11
            Assert.DoesNotContain("href=\"fakturaunderlag.aspx\"", reports);      // 7

            b.Get("tidsoversikt.aspx");
            string time = Between(b.Html, "class=\"accordionMenu\"", "class=\"accordionMenuMini\"");
            Assert.Contains("href=\"tidrapport.aspx\"", time);                    // 16
            Assert.Contains("href=\"stampelklocka.aspx\"", time);                 // 1

            b.Get("fakturaunderlag.aspx");                                        // invoice tabs need 7 or 8
            Assert.DoesNotContain("Fakturering schema", b.Text);
            Assert.DoesNotContain("Fakturering tidrapport", b.Text);
        }

        [Fact]
        public void AModuleSwitchedOffIsRefusedAgain()
        {
            var (_, companyId, adminName) = JobTests.SignUp();
            Db.Execute("UPDATE tblProductMapping SET Enabled = 0 WHERE fkCompanyId = @c AND fkProductId = 'C6BB0655-D271-4AD2-9587-527D3D5E2880'", ("@c", companyId));   // Tidrapport (16) off
            new Browser().Get("CompanyCache.aspx?companyId=" + companyId);    // the program's own reset of a changed company's cache

            var b = JobTests.LogIn(adminName, JobTests.Password).Get("tidsoversikt.aspx");

            string time = Between(b.Html, "class=\"accordionMenu\"", "class=\"accordionMenuMini\"");
            Assert.DoesNotContain("href=\"tidrapport.aspx\"", time);            // a mapping that is not Enabled gives no module
            Assert.Contains("href=\"stampelklocka.aspx\"", time);
            b.Get("moduler.aspx");
            // The exact cell markup is matched here, not the flattened rows used in the first
            // test.
            Assert.Contains("<td>Tidrapport</td><td>Ej aktiv</td>", b.Html);
        }
    }
}
