<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ProjectTimeReportWeekList.aspx.cs" Inherits="Ajax_tidrapport_ProjectTimeReportWeekList" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Repeater ID="repDates" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>

</form>
</body>
</html>
