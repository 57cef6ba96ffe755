<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TextEditor.aspx.cs" Inherits="TextEditor" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>Texter</title></head>
<body>
<form id="form1" runat="server">
<h3>Text: <%: Key %></h3>
<p><textarea name="tb1" rows="12" cols="80"><%: Text %></textarea></p>
<asp:Button ID="btnSave" runat="server" Text="Spara" OnClick="btnSave_Click" />
<p><a href="Admin/Default.aspx">Tillbaka</a></p>
</form>
</body>
</html>
