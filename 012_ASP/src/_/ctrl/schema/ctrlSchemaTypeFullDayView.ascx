<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlSchemaTypeFullDayView.ascx.cs" Inherits="ctrl_schema_ctrlSchemaTypeFullDayView" %>
<h3><%= HttpUtility.HtmlEncode(SchemaName) %></h3>
<p><%= GetPrevWeek() %> <b><%= GetSchemaWeek() %></b> <%= GetNextWeek() %></p>
<asp:Repeater ID="repStationUnit" runat="server">
    <ItemTemplate><%# SetCurrStationUnitId((int)Eval("pkId")) %><h4><%# HttpUtility.HtmlEncode(GetUnitName((int)Eval("pkId"))) %></h4>
<table class="schema-week"><tr><asp:Repeater runat="server" DataSource='<%# DayList %>'><ItemTemplate><th><%# Container.DataItem %></th></ItemTemplate></asp:Repeater></tr>
<asp:Repeater runat="server" DataSource='<%# ListEvents() %>'><ItemTemplate><tr style="background:<%# GetBGColor() %>"><asp:Repeater runat="server" DataSource='<%# DayList %>'><ItemTemplate><td><%# HttpUtility.HtmlEncode(GetUser(Container.DataItem)) %> <%# HttpUtility.HtmlEncode(GetEventName(Container.DataItem)) %></td></ItemTemplate></asp:Repeater><%# SetCurrEventIndex() %></tr></ItemTemplate></asp:Repeater>
</table></ItemTemplate>
</asp:Repeater>
