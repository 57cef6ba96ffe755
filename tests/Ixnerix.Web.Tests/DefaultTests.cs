using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Xml.Serialization;
using MELVALIN.Site.Structure;
using Xunit;

// The site's navigation (~/site.config read by _Default through MELVALIN.Site): every menu leads
// to a page that exists, every page's user controls exist in the web root, and each job can be
// reached from the start page.
public class DefaultTests
{
    static string WebRoot()
    {
        var dir = new DirectoryInfo(Path.GetDirectoryName(typeof(DefaultTests).Assembly.Location));
        while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "012_ASP")))
            dir = dir.Parent;
        return Path.Combine(dir.FullName, "012_ASP", "src", "_");
    }

    static Site LoadSite()
    {
        using (var s = File.OpenRead(Path.Combine(WebRoot(), "site.config")))
            return ((Site[])new XmlSerializer(typeof(Site[])).Deserialize(s)).Single(x => x.Key == "sv");
    }

    [Fact]
    public void EveryMenuLeadsToAPageWhoseControlsAndMasterExist()
    {
        Site site = LoadSite();
        string root = WebRoot();
        foreach (Menu menu in site.Menus)
        {
            var q = HttpUtility.ParseQueryString(menu.Qstring);
            Page page = site.Pages.SingleOrDefault(p => p.Id.ToString() == q["__p"]);
            Assert.True(page != null, "menu " + menu.Id + " has no page");
            Assert.True(File.Exists(Path.Combine(root, page.MasterPage.Substring(2))), page.MasterPage);
            foreach (Control c in page.Controls)
                Assert.True(File.Exists(Path.Combine(root, c.Path.Substring(2))), c.Path);
        }
        Assert.Equal(site.Menus.Count, site.Menus.Select(m => m.Url.ToLower()).Distinct().Count());
    }

    [Fact]
    public void StartPageIsTheLoginForVisitorsAndEveryJobHangsUnderTheMainMenu()
    {
        Site site = LoadSite();
        Menu start = site.Menus.Single(m => m.Level == 0 && m.IsDefault);
        Page startPage = site.Pages.Single(p => p.Id == start.PageId);
        Assert.Equal(0, startPage.AccessLevel);
        Assert.Contains(startPage.Controls, c => c.Path == "~/ctrl/CtrlStartPage.ascx" && c.AccessLevel == 0);
        // the friendly names the code redirects to are menus
        foreach (string url in new[] { "time.aspx", "adminStart.aspx", "schema.aspx", "wizard.aspx", "taxischema.aspx" })
            Assert.Contains(site.Menus, m => string.Equals(m.Url, url, StringComparison.OrdinalIgnoreCase));
        // every page below the main menu (__m2) is listed by ctrlTop (level 2) and the left menus (level 3)
        foreach (Menu m in site.Menus.Where(m => m.Level == 3))
            Assert.Contains(site.Menus, s => s.Id == m.ParentId && s.Level == 2 && s.ParentId.ToString() == HttpUtility.ParseQueryString(m.Qstring)["__m2"]);
    }
}
