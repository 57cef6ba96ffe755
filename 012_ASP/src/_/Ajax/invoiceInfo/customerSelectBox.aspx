<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="customerSelectBox.aspx.cs" Inherits="Ajax_invoiceInfo_customerSelectBox" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Repeater ID="repCustomers" runat="server">
    <HeaderTemplate><select id="customerSelectBox" name="customerSelectBox"></HeaderTemplate><ItemTemplate><option value="<%# Eval("pkId") %>"><%# HttpUtility.HtmlEncode(Eval("customerName")) %></option></ItemTemplate><FooterTemplate></select></FooterTemplate>
</asp:Repeater>
</form>
</body>
</html>
