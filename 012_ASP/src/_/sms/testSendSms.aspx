<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="sms_testSendSms.aspx.cs" Inherits="sms_testSendSms" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:TextBox ID="tbData" runat="server" />
<asp:TextBox ID="tbResponse" runat="server" />
<asp:Button ID="btnSend" runat="server" Text="btnSend" OnClick="btnSend_Click" />

</form>
</body>
</html>
