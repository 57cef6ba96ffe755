<%@ WebHandler Language="C#" Class="EventImg" %>
