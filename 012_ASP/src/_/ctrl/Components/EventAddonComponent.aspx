<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EventAddonComponent.ascx.cs" Inherits="ctrl_Components_EventAddonComponent" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Repeater ID="repEventAddon" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>

</form>
</body>
</html>
