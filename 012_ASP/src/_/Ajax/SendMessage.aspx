<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_SendMessage.aspx.cs" Inherits="Ajax_SendMessage" %>
<%@ Register TagPrefix="uc" TagName="ctrl_Messages_CtrlSendMsg" Src="~/ctrl/Messages/CtrlSendMsg.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>Skicka meddelande</title>
<link rel="stylesheet" href="/static/css/css.aspx" />
<script src="/static/js/js.aspx"></script>
</head>
<body>
<form id="form1" runat="server">
<uc:ctrl_Messages_CtrlSendMsg ID="CtrlSendMsg1" runat="server" />
</form>
</body>
</html>
