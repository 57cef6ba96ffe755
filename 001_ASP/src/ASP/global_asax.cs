/*
 * Wires application-wide events: at startup it passes a configured database setting to the
 * entities factory, and on errors it turns request-validation failures into a stored message and a
 * redirect back to the referring page.
 */
using System;
using System.Web;
using System.Web.Routing;
using System.Web.SessionState;
using System.Configuration;
using Ixnerix.DataAccessLayer;
using System.Diagnostics;

namespace ASP
{
  [System.Runtime.CompilerServices.CompilerGlobalScope]
  public class global_asax : HttpApplication
  {
    static bool __initialized;

    private void Application_Start(object sender, EventArgs e)
    {
      string conStr = ConfigurationManager.AppSettings["DatabaseConfig"];
      // The SqlClient value is the same setting with "_SqlClient" appended, so a setting of X
      // yields X_SqlClient.
      IxnerixEntitiesFactory.ConnectionStringSqlClient = conStr + "_SqlClient";
      IxnerixEntitiesFactory.ConnectionString = conStr;
    }
    private void Application_Error(object sender, EventArgs e)
    {
      System.Exception lastException = Server.GetLastError();
      if (lastException != null)
      {
        try
        {
          // Only request-validation failures are handled; clearing the error suppresses the
          // default error page before redirecting. If there is no referrer, the resulting
          // exception is swallowed by the empty catch, with the error already cleared.
          if (lastException is HttpRequestValidationException)
          {
            GlobalFunctions.SetErrorMessage("En otillåten bokstav har använts i ett fält. Mest troligt < eller >");
            Server.ClearError();
            Response.Redirect(Request.UrlReferrer.AbsoluteUri);
            return;
          }
        }
        catch (Exception) { }
      }
    }

    private void Application_End(object sender, EventArgs e)
    {

    }
    private void Session_Start(object sender, EventArgs e)
    {
      
    }
    private void Session_End(object sender, EventArgs e)
    {
     
    }

    [DebuggerNonUserCode()]
    public global_asax()
    {
      if ((__initialized == false))
      {
        __initialized = true;
      }
    }

    protected System.Web.Profile.DefaultProfile Profile
    {
      get
      {
        return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
      }
    }
  }
}
