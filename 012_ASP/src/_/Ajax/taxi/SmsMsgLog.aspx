<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SmsMsgLog.aspx.cs" Inherits="Ajax_taxi_SmsMsgLog" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>SMS-logg</title>
<link rel="stylesheet" href="/static/css/css.aspx" />
<script src="/static/js/js.aspx"></script>
</head>
<body>
<form id="form1" runat="server">
<table class="list">
<asp:Repeater ID="repLog" runat="server">
    <ItemTemplate><tr>
        <td><%# GetSmsType((string)Eval("SmsType")) %></td>
        <td><%# GetSmsTypeString((string)Eval("SmsType")) %>
            <asp:Repeater runat="server" DataSource='<%# GetUserByPhone((string)Eval("Tele")) %>'><ItemTemplate><span class="<%# GetUserLinkCSS((string)Eval("pkId")) %>"><%# HttpUtility.HtmlEncode(Eval("FirstName") + " " + Eval("LastName")) %></span></ItemTemplate></asp:Repeater>
            <%# HttpUtility.HtmlEncode(Eval("Tele")) %>
            <%# GetUserFromNumber((string)Eval("Tele")) == null ? "" : GetSendMsgLink() %></td>
        <td><%# Eval("Date", "{0:yyyy-MM-dd HH:mm}") %></td>
        <td><%# FixSpace((string)Eval("Text")) %></td>
        <td><img src="/static/gfx/ico/<%# GetStatus(Eval("ResponseCode")) %>" alt="<%# GetStatusString(Eval("ResponseCode")) %>" title="<%# GetStatusString(Eval("ResponseCode")) %>" /></td>
    </tr></ItemTemplate>
</asp:Repeater>
</table>
</form>
</body>
</html>
