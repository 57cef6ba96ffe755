<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="BookableItemSchemaToday.aspx.cs" Inherits="Ajax_taxi_BookableItemSchemaToday" %>
<%@ Import Namespace="Ixnerix.DataAccessLayer" %>
<%@ Register TagPrefix="uc" TagName="ctrl_ContextMenu_ctrlContextMenuBookableItemSchema" Src="~/ctrl/ContextMenu/ctrlContextMenuBookableItemSchema.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<uc:ctrl_ContextMenu_ctrlContextMenuBookableItemSchema ID="ctrlContextMenu1" runat="server" />
<asp:Repeater ID="repTodaysBookings" runat="server">
    <HeaderTemplate><h3><%# GetTodaysDate() %></h3></HeaderTemplate><ItemTemplate><div class="object"><b><%# GetObjectCarNumber((tblObject)Container.DataItem) %></b><asp:Repeater ID="repObjectEvents" runat="server" DataSource='<%# GetEventsFromObject((tblObject)Container.DataItem) %>'><ItemTemplate><div class="event <%# GetBookedUsersCssClass((tblEvent)Container.DataItem) %>" style="left:<%# GetLeftPosForImageFromEvent((tblEvent)Container.DataItem) %>px;width:<%# GetImageWidth((tblEvent)Container.DataItem) %>px"><img src="<%# GetImageForGantEvent((tblEvent)Container.DataItem) %>" alt="" /> <%# GetEventTime((tblEvent)Container.DataItem) %> <%# HttpUtility.HtmlEncode(GetEventDesc((tblEvent)Container.DataItem)) %></div></ItemTemplate></asp:Repeater></div></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repUserBookings" runat="server">
    <ItemTemplate><div class="myBooking"><img src="<%# GetImageForEvent((tblEvent)Container.DataItem) %>" alt="" /> <%# GetEventTime((tblEvent)Container.DataItem) %> <%# HttpUtility.HtmlEncode(GetEventDesc((tblEvent)Container.DataItem)) %></div></ItemTemplate>
</asp:Repeater>
</form>
</body>
</html>
