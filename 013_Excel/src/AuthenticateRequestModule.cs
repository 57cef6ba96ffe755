/*
 * HTTP module that, for each authenticated request, creates a UserManger and calls LoadUserTicket
 * during the AuthenticateRequest stage.
 */
using System;
using System.Web;
using System.Web.UI;
using Ixnerix.BusinessLogic;

public class AuthenticateRequestModule : IHttpModule
{
    public void Dispose()
    {
    }

    public void Init(HttpApplication context)
    {
        context.AuthenticateRequest += new EventHandler(context_AuthenticateRequest);
    }

    private void context_AuthenticateRequest(object sender, EventArgs e)
    {

        // Anonymous requests skip this, so no UserManger is created.
        if (System.Web.HttpContext.Current.Request.IsAuthenticated)
        {
            UserManger login = new UserManger(); 
            login.LoadUserTicket();
        }
    }
}
