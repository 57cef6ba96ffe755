<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlSchemaTaxi.ascx.cs" Inherits="ctrl_taxi_ctrlSchemaTaxi" %>
<%@ Register TagPrefix="uc" TagName="ctrl_ContextMenu_ctrlContextMenuBookableItemSchema" Src="~/ctrl/ContextMenu/ctrlContextMenuBookableItemSchema.ascx" %>
<div id="divBookableItemSchema">
<asp:Panel ID="pnlEmptySchema" runat="server"><p><%= GetEmptySchemaMsg() %>Inga fordon har pass denna månad.</p></asp:Panel>
<asp:Repeater ID="repObjectList" runat="server">
    <HeaderTemplate><table class="taxiSchema"><tr><th>Fordon</th><%# DrawDaysOfMonth() %></tr></HeaderTemplate>
    <ItemTemplate><tr data-objectid="<%# Eval("pkId") %>"><%# SetRenderObjectId((string)Eval("pkId")) %><%# GetCurrentDriverAndEvent((string)Eval("pkId")) %>
        <td class="object<%# GetClickableObjectCSS() %>"><b><%# HttpUtility.HtmlEncode(Eval("objectName")) %></b> <%# HttpUtility.HtmlEncode(Eval("identificationNumber")) %>
            <%# ShowCurrentDriver() ? "<br />Kör nu: " + HttpUtility.HtmlEncode(GetCurrentDriverFullName()) + " " + HttpUtility.HtmlEncode(GetCurrentDriverTaxiNumber()) : "" %></td>
        <asp:Repeater ID="repDays" runat="server" DataSource='<%# DayList %>'><ItemTemplate><td class="<%# GetContainerClass(Container.DataItem) %>" data-date="<%# GetEventDate(Container.DataItem) %>">
            <asp:Repeater ID="repEvents" runat="server" DataSource='<%# InnerEvents(Container.DataItem) %>'><ItemTemplate><%# GetEventFromObjectIdAndDate() %><div class="pass<%# GetClickablePassCSS() %><%# GetBookedUsersCssClass() %>" data-eventid="<%# GetCurrentEventId() %>"
                data-userid="<%# currentEvent != null ? currentEvent.BookedToUserId : "" %>" data-count="<%# currentEvent != null ? currentEvent.Count : 0 %>" data-description="<%# HttpUtility.HtmlAttributeEncode(currentEvent != null ? currentEvent.Description : "") %>"
                title="<%# HttpUtility.HtmlAttributeEncode(GetEventDescription().Replace("<br />", "\n")) %>"><%# GetBgImage() %> <%# GetEventTime() %></div></ItemTemplate></asp:Repeater>
        </td></ItemTemplate></asp:Repeater></tr></ItemTemplate>
    <FooterTemplate></table></FooterTemplate>
</asp:Repeater>
<uc:ctrl_ContextMenu_ctrlContextMenuBookableItemSchema ID="ctrlContextMenu1" runat="server" />
</div>
