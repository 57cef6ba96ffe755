<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_UserSaleryHistory.aspx.cs" Inherits="Ajax_UserSaleryHistory" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Repeater ID="repSalary" runat="server">
    <HeaderTemplate><table class="list"><tr><th>Från</th><th>Till</th><th>Timlön</th></tr></HeaderTemplate><ItemTemplate><tr><td><%# Eval("DateStart", "{0:yyyy-MM-dd}") %></td><td><%# Eval("DateEnd", "{0:yyyy-MM-dd}") %></td><td><%# Eval("HourSalary") %></td></tr></ItemTemplate><FooterTemplate></table></FooterTemplate>
</asp:Repeater>
</form>
</body>
</html>
