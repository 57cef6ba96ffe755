<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Admin_Dictionary.aspx.cs" Inherits="Admin_Dictionary" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:DropDownList ID="ddlDics" runat="server" OnSelectedIndexChanged="ddlDics_SelectedIndexChanged" AutoPostBack="true" />
<asp:TextBox ID="tbTxt" runat="server" />
<asp:Button ID="btnSave" runat="server" Text="btnSave" OnClick="btnSave_Click" />

</form>
</body>
</html>
