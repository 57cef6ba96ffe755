/*
 * Drives the admin's staff pages with a Browser and checks what they store in the database.
 * NewEmployee fills and posts the new-user form. Form rebuilds from page HTML the fields a browser
 * would send. Pick and Click replay link clicks as a GET or a postback. The test makes a group,
 * picks the new employee, changes the last name and the group in the rebuilt form, and posts the
 * whole form back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace Jobs.Tests
{
    /// <summary>
    /// The admin's staff pages: a user group made on ~/personalgrupper.aspx, a user picked on ~/personal.aspx,
    /// edited and put in that group, as the pages post them back.
    /// </summary>
    public class UsersTests
    {
        /// <summary>An employee (level 100) made by the admin on ~/personal.aspx; returns his user name and id.</summary>
        internal static (string userName, string userId) NewEmployee(Browser admin, string firstName, string cellPhone, params (string name, string value)[] fields)
        {
            // Eight hex digits of a new GUID make the user name unique across runs, so the lookup
            // by name below finds just this user.
            string userName = firstName.ToLower() + "." + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The first post, of the add button, opens the empty form that the next post fills.
            admin.Get("personal.aspx").Post(("btnAdd", "btnAdd"));
            var form = new[] { ("tbFirstname", firstName), ("tbLastname", "Berg"), ("tbUsername", userName), ("tbPassword", "Bertil.77"),
                ("tbEmail", userName + "@example.se"), ("tbCellPhone", cellPhone), ("tbPersonalNumber", "850101"), ("tbPersonalNumber2", "1234"),
                ("ddlLevel", "100"), ("rbUserActive", "rbUserActive"), ("hfId", ""), ("btnUpdate", "btnUpdate") };
            // Fields given by the caller replace default fields of the same name, and others are
            // appended: passing ("ddlLevel", "50") drops the default "100" and sends "50".
            admin.Post(form.Where(f => !fields.Any(g => g.name == f.Item1)).Concat(fields).ToArray());
            var row = Db.Row("SELECT pkId FROM tblUsers WHERE UserName = @u", ("@u", userName));
            Assert.True(row != null, "no user stored; the page said: " + admin.Text);
            return (userName, (string)row[0]);
        }

        /// <summary>The form as a browser sends it: text fields with their values, checked boxes and radios, chosen options.</summary>
        internal static List<(string, string)> Form(string html)
        {
            var fields = new List<(string, string)>();
            foreach (Match m in Regex.Matches(html, "<input\\b[^>]*>"))
            {
                string type = Attr(m.Value, "type") ?? "text", name = Attr(m.Value, "name"), value = Attr(m.Value, "value") ?? "";
                // Nameless inputs are left out, as are hidden and button-like ones, since a
                // browser sends no nameless field.
                if (name == null || type == "hidden" || type == "submit" || type == "button" || type == "image")
                    continue;
                if (type != "checkbox" && type != "radio")
                    fields.Add((name, value));
                else if (m.Value.Contains("checked"))
                    fields.Add((name, value == "" ? "on" : value));
            }
            foreach (Match m in Regex.Matches(html, "(?s)<select\\b[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>"))
            {
                var options = Regex.Matches(m.Groups[2].Value, "<option\\b[^>]*>").Cast<Match>().ToList();
                // The option marked selected is sent, or else the first, as for a single select in
                // a browser; a select with no options sends nothing.
                var chosen = options.FirstOrDefault(o => o.Value.Contains("selected")) ?? options.FirstOrDefault();
                if (chosen != null)
                    fields.Add((m.Groups[1].Value, Attr(chosen.Value, "value")));
            }
            return fields;
        }

        static string Attr(string tag, string name)
        {
            // The leading whitespace stops a suffix match: asking for name finds name="x" but not
            // data-name="x". Only double-quoted values are read, and entities are decoded, so
            // &amp; comes back as &.
            var m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
            return m.Success ? HttpUtility.HtmlDecode(m.Groups[1].Value) : null;
        }

        /// <summary>Clicks a link that posts back (__doPostBack(target, argument)) whose argument is given.</summary>
        /// <summary>Picks an item of the page's template list by its link (?sk=key), as a click on it does.</summary>
        internal static Browser Pick(Browser b, string key)
        {
            Assert.Contains("href=\"?sk=" + key + "\"", b.Html);
            // GetLeftPart(UriPartial.Path) drops the current query, so ?sk=key replaces any
            // earlier pick instead of being appended to it.
            return b.Get(b.Url.GetLeftPart(UriPartial.Path) + "?sk=" + key);
        }

        internal static Browser Click(Browser b, string argument, params (string name, string value)[] fields)
        {
            // Quotes may be literal or encoded as &#39;. The first group captures the postback
            // target, and the argument is escaped so that characters such as $ match literally.
            var m = Regex.Match(b.Html, "__doPostBack\\((?:'|&#39;)([^'&]+)(?:'|&#39;),\\s*(?:'|&#39;)" + Regex.Escape(argument) + "(?:'|&#39;)\\)");
            Assert.True(m.Success, "no link posting back " + argument + " on " + b.Url);
            return b.Post(new[] { ("__EVENTTARGET", m.Groups[1].Value), ("__EVENTARGUMENT", argument) }.Concat(fields).ToArray());
        }

        [Fact]
        public void AdminMakesAUserGroupAndPutsAnEditedUserInIt()
        {
            var (b, companyId, _) = ScheduleTests.Admin();
            var (_, userId) = NewEmployee(b, "Bertil", "0707654321");
            string group = "Kök " + Guid.NewGuid().ToString("N").Substring(0, 4);

            b.Get("personalgrupper.aspx").Post(("btnAdd", "btnAdd"));
            b.Post(("tbName", group), ("tbAlias", "K"), ("ddlUserGroupUnionDeal", "-1"), ("hfId", ""), ("btnUpdate", "btnUpdate"));
            var stored = Db.Row("SELECT pkId, isInternal FROM tblEmployeeGroup WHERE name = @n AND fkCompanyId = @c", ("@n", group), ("@c", companyId));
            Assert.NotNull(stored);
            Assert.Equal(false, stored[1]);
            string groupId = (string)stored[0];
            Assert.Contains(group, b.Get("personalgrupper.aspx").Text);

            Pick(b.Get("personal.aspx"), userId);
            // ToDictionary lets the keyed edits below change posted values in place; it throws if
            // two collected fields share a name.
            var form = Form(b.Html).ToDictionary(f => f.Item1, f => f.Item2);
            string last = b.Field("tbLastname"), staffGroup = b.Field("ddlStaffGroup");
            Assert.Equal("Berg", form[last]);
            Assert.Contains("value=\"" + groupId + "\"", b.Html);             // the new group is offered
            form[last] = "Bergström";
            form[staffGroup] = groupId;
            // Every other field goes back with its current value, which is why UserLevel is still
            // 100 below.
            b.Post(form.Select(f => (f.Key, f.Value)).Concat(new[] { ("btnUpdate", "btnUpdate") }).ToArray());

            var user = Db.Row("SELECT LastName, fkEmployeeGroupId, UserLevel FROM tblUsers WHERE pkId = @id", ("@id", userId));
            Assert.Equal(new object[] { "Bergström", groupId, 100 }, user);
            Assert.Contains("Bertil Bergström", b.Get("personal.aspx").Text);
        }
    }
}
