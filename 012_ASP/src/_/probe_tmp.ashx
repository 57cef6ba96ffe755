<%@ WebHandler Language="C#" Class="ProbeTmp" %>
using System.Web;
public class ProbeTmp : IHttpHandler {
  public bool IsReusable { get { return false; } }
  public void ProcessRequest(HttpContext c) {
    c.Response.ContentType = "text/plain";
    c.Response.Write("app=" + c.ApplicationInstance.GetType().FullName + " cs=" + Ixnerix.DataAccessLayer.IxnerixEntitiesFactory.ConnectionString + " sql=" + Ixnerix.DataAccessLayer.IxnerixEntitiesFactory.ConnectionStringSqlClient);
  }
}
