<%@ WebHandler Language="C#" Class="EventImg2" %>
