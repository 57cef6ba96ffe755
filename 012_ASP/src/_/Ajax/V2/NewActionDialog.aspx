<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_NewActionDialog.aspx.cs" Inherits="Ajax_V2_NewActionDialog" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Repeater ID="repActionTypes" runat="server">
    <HeaderTemplate><select id="selActionType"></HeaderTemplate><ItemTemplate><option value="<%# Eval("Id") %>"><%# Eval("Name") %></option></ItemTemplate><FooterTemplate></select></FooterTemplate>
</asp:Repeater>
</form>
</body>
</html>
