<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EventAddonComponent.ascx.cs" Inherits="ctrl_Components_EventAddonComponent" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Tillägg</title></head>
<body>
<form id="form1" runat="server">
<table style="background:<%= BColor %>">
<asp:Repeater ID="repEventAddon" runat="server">
    <ItemTemplate><tr class="eventAddonRow"><td><%# GetEventAddonSelect((int)Eval("fkEventAddonTypeId")) %></td><td><input type="text" class="tb tbAddonValue" size="8" value="<%# Eval("val_decimal") %>" /></td></tr></ItemTemplate>
</asp:Repeater>
<tr class="eventAddonRow"><td><%= GetEventAddonSelect(0) %></td><td><input type="text" class="tb tbAddonValue" size="8" /></td></tr>
</table>
</form>
</body>
</html>
