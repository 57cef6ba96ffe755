<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FaqAdmin.aspx.cs" Inherits="Admin_FaqAdmin" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>Vanliga frågor</title></head>
<body>
<form id="form1" runat="server">
<h3>Vanliga frågor</h3>
<ul>
<% foreach (var faq in Ixnerix.BusinessLogic.SupportManager.Instance.GetFaqList("sv") ?? new System.Collections.Generic.List<Ixnerix.DataAccessLayer.tblFaq>()) { %>
    <li><a href="FaqAdmin.aspx?key=<%= faq.PkId %>"><%: faq.Subject %></a><% if (faq.PkId.ToString() == Key) { %>
        <div><%= faq.Body %></div>
        <asp:Button ID="btnDelete" runat="server" Text="Ta bort" OnClick="btnDelete_Click" /><% } %></li>
<% } %>
</ul>
<h3>Ny fråga</h3>
<p>Fråga<br /><asp:TextBox ID="tbSubject" runat="server" Columns="60" /></p>
<p>Svar<br /><textarea name="tb1" rows="8" cols="60"></textarea></p>
<asp:Button ID="btnSave" runat="server" Text="Spara" OnClick="btnSave_Click" />
<p><a href="Default.aspx">Tillbaka</a></p>
</form>
</body>
</html>
