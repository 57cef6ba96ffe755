<%@ WebHandler Language="C#" Class="MELVALIN.Site.Admin2.PngHandler" %>
