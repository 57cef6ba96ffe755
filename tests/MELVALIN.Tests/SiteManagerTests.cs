/*
 * Checks how SiteManager resolves site, menu and page from the current request's query and the
 * site data under data/. Each test starts its request before it builds the SiteManager.
 */
using System.Linq;
using MELVALIN.Site;
using Xunit;

public class SiteManagerTests
{
    [Fact]
    public void Page_of_a_menu_with_a_default_child_is_the_childs_page()
    {
        // Menu 0, then menu 1 and page 1 are asked for. The result is page 2, menu 1's default
        // child, with its own master page.
        WebRequest.Start("Default.aspx", "__m0=0&__m1=1&__p=1");
        var sm = new SiteManager();

        var page = sm.GetCurrentPageOrChildDefaultPage();
        Assert.Equal(2, page.Id);
        Assert.Equal("~/masterpages/site_TopMenu.master", page.MasterPage);
        Assert.Equal(2, sm.CurrentDefaultMenu);
        Assert.Equal(1, sm.GetMenuParentFromId(2).Id);
    }

    [Fact]
    public void Unknown_page_falls_back_to_the_default_menus_page()
    {
        WebRequest.Start("Default.aspx", "__p=99");
        var page = new SiteManager().GetCurrentPage();
        Assert.Equal(1, page.Id);
        Assert.Equal("cphMain", page.Controls.Single().Container);
    }

    [Fact]
    public void Unknown_site_has_no_current_page()
    {
        WebRequest.Start("Default.aspx", "__s=de");
        Assert.Null(new SiteManager().GetCurrentPageOrChildDefaultPage());
    }

    [Fact]
    public void Child_menus_are_limited_by_access_level()
    {
        WebRequest.Start("Default.aspx", "");
        var sm = new SiteManager();
        // The second argument is the access level. At level 0 menu 1 shows only child 2, at level
        // 100 it also shows child 3, and parent 0 lists the top menus.
        Assert.Equal(new[] { 2 }, sm.GetChildMenuList(1, 0).Select(m => m.Id));
        Assert.Equal(new[] { 2, 3 }, sm.GetChildMenuList(1, 100).Select(m => m.Id));
        Assert.Equal(new[] { 1, 4 }, sm.GetChildMenuList(0, 0).Select(m => m.Id));
    }

    [Fact]
    public void Site_comes_from_the_query_and_menu_from_the_url()
    {
        WebRequest.Start("Default.aspx", "__s=en");
        var en = new SiteManager();
        Assert.Equal("en-GB", en.CurrentSite.CultureCode);
        Assert.Equal(10, en.GetDefaultMenu().PageId);

        WebRequest.Start("Default.aspx", "");
        var sv = new SiteManager();
        Assert.Equal("sv", sv.CurrentSiteId);
        // Matching ignores case, since schema.ASPX finds menu 4, and a URL with no match gives
        // null.
        Assert.Equal(4, sv.GetMenuFromUrl("schema.ASPX").Id);
        Assert.Null(sv.GetMenuFromUrl("home.aspx"));
    }
}
