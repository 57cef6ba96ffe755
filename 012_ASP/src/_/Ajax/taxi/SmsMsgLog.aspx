<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SmsMsgLog.aspx.cs" Inherits="Ajax_taxi_SmsMsgLog" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Repeater ID="repLog" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>

</form>
</body>
</html>
