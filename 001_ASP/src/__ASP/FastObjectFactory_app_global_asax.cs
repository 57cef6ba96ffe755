/*
 * Holds a private static method that builds the application class; the private constructor keeps
 * this class itself from being instantiated.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace __ASP
{
  class FastObjectFactory_app_global_asax
  {
    private FastObjectFactory_app_global_asax() { }
    private static object Create_ASP_global_asax()
    {
      return new ASP.global_asax();
    }
  }
}
