<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EventClassComponent.ascx.cs" Inherits="ctrl_Components_EventClassComponent" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Timklass</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr class="eventClassRow"><td><%= GetEventClassSelect(0) %></td><td><input type="text" class="tb tpEventClassStart" size="5" value="<%= SetTime() %>" /></td><td><input type="text" class="tb tpEventClassEnd" size="5" value="<%= SetTime() %>" /></td><td><input type="number" step="0.01" min="0" class="tb tbFactor" style="width:5em" value="1" /></td><td><input type="checkbox" class="cbExport" /></td></tr>
</table>
</form>
</body>
</html>
