<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_UserSalaryInfo.aspx.cs" Inherits="Ajax_UserSalaryInfo" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Repeater ID="repEventList" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
</form>
</body>
</html>
