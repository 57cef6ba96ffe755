<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlUserSchema.ascx.cs" Inherits="ctrl_user_ctrlUserSchema" %>
<%@ Import Namespace="Ixnerix.DataAccessLayer" %>
<asp:Repeater ID="repEvents" runat="server">
    <ItemTemplate><%# GetDate((tblEvent)Container.DataItem) %><div class="userSchemaEvent"><%# GetLabel((tblEvent)Container.DataItem) %> <%# HttpUtility.HtmlEncode(GetEventTime(((tblEvent)Container.DataItem).tblEventType)) %> <%# HttpUtility.HtmlEncode(GetStationAndSchemaName((string)Eval("FkSchemaId"))) %> <%# GetObject((tblEvent)Container.DataItem) %> <%# HttpUtility.HtmlEncode(GetComment((tblEvent)Container.DataItem)) %></div></ItemTemplate>
</asp:Repeater>
<div id="divLblNoData" runat="server">Inga pass under perioden.</div>
