<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="sms_TestSms.aspx.cs" Inherits="sms_TestSms" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:TextBox ID="tbMessage" runat="server" />
<asp:TextBox ID="tbNr" runat="server" />
<asp:TextBox ID="tbSms" runat="server" />
<asp:Button ID="btnSend" runat="server" Text="btnSend" OnClick="btnSend_Click" />

</form>
</body>
</html>
