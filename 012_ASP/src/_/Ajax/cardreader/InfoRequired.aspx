<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_cardreader_InfoRequired.aspx.cs" Inherits="Ajax_cardreader_InfoRequired" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Repeater ID="repReason" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:PlaceHolder ID="phSelReason" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="selNonScheduelledEvent" runat="server"></asp:PlaceHolder>
<asp:Repeater ID="repEvents" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:PlaceHolder ID="phEvents" runat="server"></asp:PlaceHolder>
<asp:Repeater ID="repStation" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:PlaceHolder ID="phSchemas" runat="server"></asp:PlaceHolder>
<div id="divCommentField" runat="server"></div>
</form>
</body>
</html>
