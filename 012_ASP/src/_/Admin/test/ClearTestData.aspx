<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ClearTestData.aspx.cs" Inherits="Admin_test_ClearTestData" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Button ID="tbClear" runat="server" Text="OK" OnClick="tbClear_Click" />
<asp:TextBox ID="tbCmd" runat="server" />
<asp:TextBox ID="tbPass1" runat="server" />
<asp:TextBox ID="tbPass2" runat="server" />
</form>
</body>
</html>
