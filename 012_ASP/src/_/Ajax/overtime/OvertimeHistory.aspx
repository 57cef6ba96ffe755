<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="OvertimeHistory.ajax.aspx.cs" Inherits="Ajax_overtime_OvertimeHistory" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Repeater ID="overtimeHistory" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>

</form>
</body>
</html>
