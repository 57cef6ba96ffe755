/*
 * Checks that a user saved as a forms-authentication ticket cookie in one request is restored in
 * the next one. It also checks that the ticket's JSON list format keeps its int and bool items
 * unboxable.
 */
using System;
using System.Collections.Generic;
using System.Security.Principal;
using System.Web;
using System.Web.Security;
using MELVALIN.Serialize;
using MELVALIN.Users;
using Xunit;

public class LoginTicketTests
{
    [Fact]
    public void Saved_ticket_loads_back_as_the_same_user()
    {
        // SaveUserTicket writes its cookie to this current context's response, which is where it
        // is read back from.
        WebRequest.Start("Default.aspx", "");
        var user = new CurrentWebUser { Userlevel = 100, Pkid = "6f1c2a9e-0d3b-4a57-9a0e-1b2c3d4e5f60", Username = "anna" };
        Assert.True(user.SaveUserTicket(1, "MELVALIN.Users", DateTime.UtcNow, DateTime.UtcNow.AddMinutes(30), false));
        HttpCookie cookie = HttpContext.Current.Response.Cookies[FormsAuthentication.FormsCookieName];

        // The next request carries the cookie; the forms module has set an identity by then.
        HttpContext next = WebRequest.Start("Default.aspx", "");
        next.Request.Cookies.Add(cookie);
        next.User = new GenericPrincipal(new GenericIdentity("anna"), new string[0]);
        // LoadUserTicket replaces the current context's principal with a CurrentWebUser built from
        // the cookie's ticket.
        CurrentWebUser.LoadUserTicket();

        var loaded = Assert.IsType<CurrentWebUser>(next.User);
        Assert.Equal(100, loaded.Userlevel);
        Assert.Equal(user.Pkid, loaded.Pkid);
        Assert.Equal("anna", loaded.Username);
    }

    [Fact]
    public void Ixnerix_ticket_list_unboxes_int_and_bool()
    {
        // The list 007 UserManger.SaveUserTicket writes and 010 WebUser reads with (int) and (bool).
        string ticket = new List<object> { 50, "pk-1", "anna", "Anna Berg", "c-7", false }.SerializeJson();
        List<object> list = JSON.DeserializeJson<List<object>>(ticket);
        // A boxed value unboxes only to its exact type, so these casts pass only if the
        // deserializer yields Int32 and Boolean rather than, for example, Int64.
        Assert.Equal(50, (int)list[0]);
        Assert.Equal("Anna Berg", list[3].ToString());
        Assert.False((bool)list[5]);
    }
}
