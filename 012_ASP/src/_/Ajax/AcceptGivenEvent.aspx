<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_AcceptGivenEvent.aspx.cs" Inherits="Ajax_AcceptGivenEvent" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><script src="/static/js/js.aspx"></script><title>Ta emot pass</title></head>
<body>
<form id="form1" runat="server">
<p>Vill du ta emot passet?</p>
<input type="button" value="Ja, ta passet" onclick="acceptEventFromUser('<%= HttpUtility.JavaScriptStringEncode(Request.QueryString["rCode"]) %>');" />
</form>
</body>
</html>
