<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="MySchema.ascx.cs" Inherits="ctrl_schema_MySchema" %>
<%@ Import Namespace="Ixnerix.DataAccessLayer" %>
<h2>Mitt schema</h2>
<%= GetUserAckTimes() %>
<div id="divShowAckTimes" runat="server"><a href="<%= Page.ClientScript.GetPostBackClientHyperlink(this, "toggleUserAckTimes:true") %>">Visa arbetad och schemalagd tid</a></div>
<div id="divHideAckTimes" runat="server"><a href="<%= Page.ClientScript.GetPostBackClientHyperlink(this, "toggleUserAckTimes:false") %>">Dölj arbetad och schemalagd tid</a></div>
<div id="divLblNoData" runat="server">Du har inga pass de närmaste <%= CountOfDays %> dagarna.</div>
<asp:Repeater ID="repEvents" runat="server">
    <ItemTemplate>
        <%# GetWeekNumber((tblEvent)Container.DataItem) %><%# GetDate((tblEvent)Container.DataItem) %>
        <div class="event">
            <%# GetLabel((tblEvent)Container.DataItem) %><%# GetBreak((tblEvent)Container.DataItem) %><%# GetComment((tblEvent)Container.DataItem) %><%# GetCustomerComment((tblEvent)Container.DataItem) %><%# GetObject((tblEvent)Container.DataItem) %>
            <br /><%# Server.HtmlEncode(GetStationAndSchemaName(((tblEvent)Container.DataItem).FkSchemaId)) %>
        </div>
    </ItemTemplate>
</asp:Repeater>
