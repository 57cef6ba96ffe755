<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CtrlSmsLog.ascx.cs" Inherits="ctrl_Log_CtrlSmsLog" %>
<h3>SMS-logg</h3>
<table class="list">
    <tr><th></th><th>Datum</th><th>Nummer</th><th>Text</th><th>Status</th></tr>
<asp:Repeater ID="repLog" runat="server">
    <ItemTemplate><tr>
        <td><%# GetSmsType((string)Eval("SmsType")) %></td>
        <td><%# Eval("Date", "{0:yyyy-MM-dd HH:mm}") %></td>
        <td><%# HttpUtility.HtmlEncode(Eval("Tele")) %></td>
        <td><%# FixSpace(HttpUtility.HtmlEncode(Eval("Text"))) %></td>
        <td><img src="static/gfx/ico/<%# GetStatus(Eval("ResponseCode")) %>" alt="<%# GetStatusString(Eval("ResponseCode")) %>" title="<%# GetStatusString(Eval("ResponseCode")) %>" /></td>
    </tr></ItemTemplate>
</asp:Repeater>
</table>
