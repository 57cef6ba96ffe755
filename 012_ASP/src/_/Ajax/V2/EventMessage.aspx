<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_EventMessage.aspx.cs" Inherits="Ajax_V2_EventMessage" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:TextBox ID="tbMessageSmall" runat="server" />
<asp:TextBox ID="tbMessageLarge" runat="server" />
</form>
</body>
</html>
