<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_tidrapport_timeReportStatistics.aspx.cs" Inherits="Ajax_tidrapport_timeReportStatistics" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Repeater ID="repProjects" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
</form>
</body>
</html>
