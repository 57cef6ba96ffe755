/*
 * Drives the site admin pages over HTTP and checks what they write to XML files under the web
 * root. WebRoot finds that root from the test assembly's folder, Credentials reads or creates the
 * admin sign-in, and SignIn retries the login while the host reloads. Each editing test runs
 * inside OnCopyOf, which restores the file afterwards and hands back the XML element read during
 * the job, so the assertions run after the restore. Tree actions are sent as postbacks whose
 * __EVENTTARGET names the tree control and whose __EVENTARGUMENT carries the command.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using Xunit;

namespace Jobs.Tests
{
    /// <summary>
    /// The site admin (004, markup in ~/siteadmin/): signed in with the install's appSettings cmsAdminUsername and
    /// cmsAdminPassword, a menu is added and a text edited through its tree, and what it stored in ~/site.config and
    /// ~/TextStore_sv.config is read back. Both files are restored afterwards.
    /// </summary>
    public class SiteAdminTests
    {
        /// <summary>
        /// Resolved once, when the class is first used; every path below is combined with it.
        /// </summary>
        static readonly string webRoot = WebRoot();

        static string WebRoot()
        {
            string dir = Path.GetDirectoryName(typeof(SiteAdminTests).Assembly.Location);
            // Walks up from the assembly's folder until a folder holds start.sh. If none does,
            // GetDirectoryName of the root returns null and Path.Combine throws.
            while (!File.Exists(Path.Combine(dir, "start.sh")))
                dir = Path.GetDirectoryName(dir);
            return Path.Combine(dir, "012_ASP", "src", "_");
        }

        /// <summary>
        /// The install's admin sign-in from App_Data/local.config (the appSettings file of web.config). An install
        /// without one gets a random one there, and the web host is made to reload its settings (web.config touched).
        /// </summary>
        static (string user, string password) Credentials()
        {
            string file = Path.Combine(webRoot, "App_Data", "local.config");
            var settings = XDocument.Load(file);
            // Finds an add element by its key attribute and returns its value, or null when the
            // element or its value attribute is missing.
            string Value(string key) => (string)settings.Root.Elements("add").FirstOrDefault(a => (string)a.Attribute("key") == key)?.Attribute("value");
            // If either key is missing, both are written again, so the name and password are
            // always a matched pair.
            if (Value("cmsAdminUsername") == null || Value("cmsAdminPassword") == null)
            {
                // 18 random bytes encode as exactly 24 Base64 characters, with no padding.
                var random = new byte[18];
                using (var rng = RandomNumberGenerator.Create())
                    rng.GetBytes(random);
                // Every key starting with cmsAdmin is dropped first, so a lone old entry cannot
                // stay beside a new one.
                settings.Root.Elements("add").Where(a => ((string)a.Attribute("key")).StartsWith("cmsAdmin")).Remove();
                settings.Root.Add(new XElement("add", new XAttribute("key", "cmsAdminUsername"), new XAttribute("value", "siteadmin")),
                    new XElement("add", new XAttribute("key", "cmsAdminPassword"), new XAttribute("value", Convert.ToBase64String(random))));
                settings.Save(file);
                // Touching web.config's write time is what makes SignIn need its retries.
                File.SetLastWriteTimeUtc(Path.Combine(webRoot, "web.config"), DateTime.UtcNow);
            }
            // Value reads the in-memory document, which holds the new pair after a rewrite.
            return (Value("cmsAdminUsername"), Value("cmsAdminPassword"));
        }

        internal static Browser SignIn()
        {
            var (user, password) = Credentials();
            // Tries up to 16 times, i from 0 to 15, two seconds apart. The page from the last try
            // is returned even if sign-in failed, so callers check the heading themselves.
            for (int i = 0; ; i++)
            {
                var b = new Browser().Get("siteadmin/Default.aspx");
                b.Post(("tbUsername", user), ("tbPassword", password), ("btnLogin", "Login"));
                // The admin heading on the page marks a successful sign-in.
                if (b.Html.Contains("MELVALIN Site admin") || i == 15)
                    return b;
                Thread.Sleep(2000);    // the host is still reloading its settings
            }
        }

        /// <summary>
        /// The file's text is read before job runs and written back in finally, so it is restored
        /// whether job returns or throws. The caller only sees job's result after the restore.
        /// </summary>
        static T OnCopyOf<T>(string file, Func<T> job)
        {
            string path = Path.Combine(webRoot, file), copy = File.ReadAllText(path);
            try { return job(); }
            finally { File.WriteAllText(path, copy); }
        }

        [Fact]
        public void LoginIsRefusedWithAWrongPassword()
        {
            var b = new Browser().Get("siteadmin/Default.aspx");
            b.Post(("tbUsername", Credentials().user), ("tbPassword", "wrong"), ("btnLogin", "Login"));

            Assert.DoesNotContain("MELVALIN Site admin", b.Html);
            // The password box is rendered again, so the login form came back.
            Assert.Contains("$tbPassword\"", b.Html);
        }

        [Fact]
        public void AMenuAddedThroughTheTreeIsStoredInSiteConfig()
        {
            // A unique alias lets Single find exactly the new menu in site.config.
            string name = "Meny " + Guid.NewGuid().ToString("N").Substring(0, 8);
            var menu = OnCopyOf("site.config", () =>
            {
                var b = SignIn();
                Assert.Contains("MELVALIN Site admin", b.Html);
                // The argument carries parent 0 and the language; the next post fills the menu
                // form this opens.
                b.Post(("__EVENTTARGET", "ctrlAdminTree1"), ("__EVENTARGUMENT", "addMenu:0,sv"));    // the tree's context menu "Add menu" on the site's Menu folder
                b.Post(("tbMenuAlias", name), ("ddlMenuPageId", "1"), ("cbMenuIsActive", "on"), ("tbMenuUpdate", "Update menu"));
                Assert.Contains(name, b.Text);
                // Single throws if the menu is missing or stored twice.
                return XDocument.Load(Path.Combine(webRoot, "site.config")).Descendants("Menu").Single(m => (string)m.Element("LinkName") == name);
            });

            string id = (string)menu.Attribute("Id");
            Assert.Equal("0", (string)menu.Attribute("ParentId"));
            Assert.Equal("1", (string)menu.Attribute("PageId"));
            Assert.Equal("true", (string)menu.Attribute("IsActive"));
            Assert.Equal("0", (string)menu.Attribute("Level"));
            // Qstring is expected to hold menu 0, the new menu's own id and page 1.
            Assert.Equal("__m0=0&__m1=" + id + "&__p=1", (string)menu.Attribute("Qstring"));
        }

        [Fact]
        public void AControlOfAShippedPageUpdatedThroughThePageKeepsItsPath()
        {
            var faq = OnCopyOf("site.config", () =>
            {
                var b = SignIn();
                b.Post(("__EVENTTARGET", "ctrlAdminTree1"), ("__EVENTARGUMENT", "editPage:16,sv"));    // page "Hjälp" (a left click in the tree)
                // editCtrl:164 opens control 164, the same id looked up in site.config after the
                // save.
                b.Post(("__EVENTTARGET", "ctrlAdminTree1$ctrl_Page"), ("__EVENTARGUMENT", "editCtrl:164"));    // the edit icon of its FAQ control
                // The form's current fields are posted back with only the access level changed.
                // The asserts then check that the stored path and container survived the save.
                b.Post(AttestTests.FormFields(b).Concat(new[] { ("tbAccessLevelCtrl", "50"), ("btnAddControl", "Add/Update control") }).ToArray());
                return XDocument.Load(Path.Combine(webRoot, "site.config")).Descendants("Control").Single(c => (string)c.Attribute("Id") == "164");
            });

            Assert.Equal("~/ctrl/support/ctrlFaq.ascx", (string)faq.Element("Path"));
            Assert.Equal("Main", (string)faq.Element("Container"));
        }

        [Fact]
        public void ATextEditedThroughTheTreeIsStoredInTheTextStore()
        {
            string text = "Välkommen " + Guid.NewGuid().ToString("N").Substring(0, 8);
            var item = OnCopyOf("TextStore_sv.config", () =>
            {
                var b = SignIn();
                b.Post(("__EVENTTARGET", "ctrlAdminTree1"), ("__EVENTARGUMENT", "editText:start.welcome,sv"));
                // The key box must show start.welcome before saving, so the edit form opened on
                // that key.
                Assert.Matches("value=\"start.welcome\" name=\"[^\"]*\\$tbKey\"", b.Html);
                b.Post(("tbKey", "start.welcome"), ("tbAlias", "Startsida"), ("tbText", text), ("btnSave", "Update"));
                return XDocument.Load(Path.Combine(webRoot, "TextStore_sv.config")).Descendants("TextItem").Single(t => (string)t.Attribute("Key") == "start.welcome");
            });

            Assert.Equal(text, (string)item.Element("Text"));
            Assert.Equal("Startsida", (string)item.Element("Alias"));
        }

        [Fact]
        public void ATextEditedThroughTheTreeShowsOnTheStartPage()
        {
            string text = "Välkommen till oss " + Guid.NewGuid().ToString("N").Substring(0, 8);
            string shown = OnCopyOf("TextStore_sv.config", () =>
            {
                var b = SignIn();
                b.Post(("__EVENTTARGET", "ctrlAdminTree1"), ("__EVENTARGUMENT", "editText:start.welcome,sv"));
                b.Post(("tbKey", "start.welcome"), ("tbAlias", "Startsida"), ("tbText", text), ("btnSave", "Update"));
                var visitor = new Browser();
                // Polls the start page as an anonymous visitor, up to 20 times 500 ms apart, about
                // ten seconds. The last page text is returned whether or not the text appeared.
                for (int i = 0; i < 20 && !visitor.Get("").Text.Contains(text); i++)
                    Thread.Sleep(500);    // the text store's cache goes when the host sees the file change
                return visitor.Text;
            });

            // The check runs after OnCopyOf has restored the file, on the text captured while the
            // edit was in place.
            Assert.Contains(text, shown);
        }
    }
}
