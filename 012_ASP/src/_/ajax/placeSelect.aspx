<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ajax_placeSelect.aspx.cs" Inherits="ajax_placeSelect" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<select id="placeSelect" class="cpa"><option value="-1">- Välj -</option><%= GetCustomerList() %><%= GetAbsenceList() %></select>
</form>
</body>
</html>
