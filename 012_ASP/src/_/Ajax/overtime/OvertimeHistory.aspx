<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="OvertimeHistory.ajax.aspx.cs" Inherits="Ajax_overtime_OvertimeHistory" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>Komptid: historik</title><link rel="stylesheet" href="/static/css/css.aspx" /></head>
<body>
<form id="form1" runat="server">
<table class="list">
<tr><th>Datum</th><th>Händelse</th><th>Ändring (min)</th><th>Före</th><th>Efter</th></tr>
<asp:Repeater ID="overtimeHistory" runat="server">
    <ItemTemplate><tr class="<%# OddOrEven(Container.ItemIndex) %>"><td><%# Eval("createdDate", "{0:yyyy-MM-dd HH:mm}") %></td><td><%# SelectedEvent((string)Eval("fkEventId"), (string)Eval("overtimeTriggerName"), (int)Eval("fkTriggerId"), HttpUtility.HtmlEncode(SelectedUser((string)Eval("modifiedBy")).FullName)) %></td><td><%# Eval("overtimeHistorySaldo") %></td><td><%# BeforeOrAfter((int)Eval("fkOvertimeId"), (string)Eval("overtimeHistoryUserId"), (DateTime)Eval("createdDate"), "before") %></td><td><%# BeforeOrAfter((int)Eval("fkOvertimeId"), (string)Eval("overtimeHistoryUserId"), (DateTime)Eval("createdDate"), "after") %></td></tr></ItemTemplate>
</asp:Repeater>
</table>
</form>
</body>
</html>
