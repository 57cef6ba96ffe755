<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="customerSelectBox.aspx.cs" Inherits="Ajax_invoiceInfo_customerSelectBox" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Repeater ID="repCustomers" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>

</form>
</body>
</html>
