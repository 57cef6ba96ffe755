<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FaqAdmin.aspx.cs" Inherits="Admin_FaqAdmin" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:TextBox ID="tbSubject" runat="server" />
<asp:Button ID="btnSave" runat="server" Text="btnSave" OnClick="btnSave_Click" />
<asp:Button ID="btnDelete" runat="server" Text="btnDelete" OnClick="btnDelete_Click" />

</form>
</body>
</html>
