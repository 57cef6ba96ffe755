<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TextEditor.aspx.cs" Inherits="TextEditor" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Button ID="btnSave" runat="server" Text="btnSave" OnClick="btnSave_Click" />

</form>
</body>
</html>
