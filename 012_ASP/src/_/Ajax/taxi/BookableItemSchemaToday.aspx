<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="BookableItemSchemaToday.aspx.cs" Inherits="Ajax_taxi_BookableItemSchemaToday" %>
<%@ Register TagPrefix="uc" TagName="ctrl_ContextMenu_ctrlContextMenuBookableItemSchema" Src="~/ctrl/ContextMenu/ctrlContextMenuBookableItemSchema.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<uc:ctrl_ContextMenu_ctrlContextMenuBookableItemSchema ID="ctrlContextMenu1" runat="server" />
<asp:Repeater ID="repTodaysBookings" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repUserBookings" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
</form>
</body>
</html>
