<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="BookableItemSchemaToday.aspx.cs" Inherits="Ajax_taxi_BookableItemSchemaToday" %>
<%@ Import Namespace="Ixnerix.DataAccessLayer" %>
<%@ Register TagPrefix="uc" TagName="ctrl_ContextMenu_ctrlContextMenuBookableItemSchema" Src="~/ctrl/ContextMenu/ctrlContextMenuBookableItemSchema.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>Dagens bokningar</title></head>
<body>
<form id="form1" runat="server">
<div id="divBookableItemSchemaToday">
<asp:Repeater ID="repTodaysBookings" runat="server">
    <HeaderTemplate><h3>Dagens pass <%# GetTodaysDate() %></h3></HeaderTemplate>
    <ItemTemplate><div class="object"><b><%# HttpUtility.HtmlEncode(((tblObject)Container.DataItem).objectName) %> <%# HttpUtility.HtmlEncode(GetObjectCarNumber((tblObject)Container.DataItem)) %></b>
        <div class="gantt"><asp:Repeater ID="repObjectEvents" runat="server" DataSource='<%# GetEventsFromObject((tblObject)Container.DataItem) %>'><ItemTemplate><div class="pass clickablePass<%# GetBookedUsersCssClass((tblEvent)Container.DataItem) %>"
            data-eventid="<%# Eval("pkId") %>" data-userid="<%# ((tblEvent)Container.DataItem).BookedToUserId %>" data-date="<%# GetTodaysDate() %>" data-count="<%# Eval("Count") %>"
            style="left:<%# GetLeftPosForImageFromEvent((tblEvent)Container.DataItem) %>px;width:<%# GetImageWidth((tblEvent)Container.DataItem) %>px"><%# GetImageForGantEvent((tblEvent)Container.DataItem) %> <%# GetEventTime((tblEvent)Container.DataItem) %></div></ItemTemplate></asp:Repeater></div></div></ItemTemplate>
</asp:Repeater>
<h3>Mina bokningar i dag</h3>
<asp:Repeater ID="repUserBookings" runat="server">
    <ItemTemplate><div class="myBooking"><%# GetImageForEvent((tblEvent)Container.DataItem) %> <%# GetEventTime((tblEvent)Container.DataItem) %> <%# HttpUtility.HtmlEncode(GetEventDesc((tblEvent)Container.DataItem)) %></div></ItemTemplate>
</asp:Repeater>
<uc:ctrl_ContextMenu_ctrlContextMenuBookableItemSchema ID="ctrlContextMenu1" runat="server" />
</div>
</form>
</body>
</html>
