<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_UserSalaryInfo.aspx.cs" Inherits="Ajax_UserSalaryInfo" %>
<%@ Import Namespace="Ixnerix.DataAccessLayer" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Repeater ID="repEventList" runat="server">
    <ItemTemplate><h3><%# SetCurrentList((SalaryReportHelper.UnionDealList)Container.DataItem) %><%# HttpUtility.HtmlEncode(Eval("UnionDealName")) %></h3><table class="list"><asp:Repeater ID="repEvents" runat="server" DataSource='<%# GetEventsFromUserAndSortOrder() %>'><ItemTemplate><tr class="<%# GetRowCSS((tblEvent)Container.DataItem) %>"><td><%# Eval("dateStart", "{0:ddd yyyy-MM-dd}") %></td><td><%# HttpUtility.HtmlEncode(GetEventTitle((tblEvent)Container.DataItem)) %></td><td><%# GetAttestedStartTime((tblEvent)Container.DataItem) %>-<%# GetAttestedEndTime((tblEvent)Container.DataItem) %></td><td><%# GetWorkedTime((tblEvent)Container.DataItem) %></td><td><%# GetAbsenceTitle((tblEvent)Container.DataItem) %></td><td><%# IsAttested((tblEvent)Container.DataItem) %></td></tr></ItemTemplate></asp:Repeater></table></ItemTemplate>
</asp:Repeater>
</form>
</body>
</html>
