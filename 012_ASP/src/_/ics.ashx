<%@ WebHandler Language="C#" Class="IxbeDex.IcsHandler" %>
