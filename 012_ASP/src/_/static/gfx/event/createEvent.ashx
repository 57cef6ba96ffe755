<%@ WebHandler Language="C#" Class="createEvent" %>
// The image of a shift template (?id=) in the taxi context menu's "Lägg till pass": its colour, background, times and name,
// drawn by img/EventImg.ashx as every event image is.
using System.Web;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;

public class createEvent : IHttpHandler
{
    public void ProcessRequest(HttpContext context)
    {
        tblEventType type = SchemaManager.Instance.GetEventTypeFromId(context.Request.QueryString["id"]);
        if (type == null)
            return;
        context.Response.Redirect("img/EventImg.ashx?c=" + HttpUtility.UrlEncode(type.Color) + "&p=" + HttpUtility.UrlEncode(type.BgImage) +
            "&w=90&h=30&t=" + HttpUtility.UrlEncode(type.DisplayDateLable) + "&s=" + HttpUtility.UrlEncode(type.Name));
    }

    public bool IsReusable { get { return false; } }
}
