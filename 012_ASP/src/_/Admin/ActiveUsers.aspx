<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ActiveUsers.aspx.cs" Inherits="Admin_ActiveUsers" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Repeater ID="repUsers" runat="server">
    <HeaderTemplate><p>Aktiva användare: <%= Count %></p><table></HeaderTemplate><ItemTemplate><tr><td><%# HttpUtility.HtmlEncode(Eval("FullName")) %></td><td><%# HttpUtility.HtmlEncode(GetCompanyName((string)Eval("CompanyId"))) %></td></tr></ItemTemplate><FooterTemplate></table></FooterTemplate>
</asp:Repeater>
</form>
</body>
</html>
