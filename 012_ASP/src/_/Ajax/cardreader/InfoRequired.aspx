<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_cardreader_InfoRequired.aspx.cs" Inherits="Ajax_cardreader_InfoRequired" %>
<%@ Import Namespace="Ixnerix.DataAccessLayer" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Repeater ID="repReason" runat="server">
    <HeaderTemplate><select id="selReason" name="selReason"></HeaderTemplate><ItemTemplate><option value="<%# Eval("pkId") %>" <%# GuessReason((int)Eval("pkId")) %>><%# HttpUtility.HtmlEncode(Eval("Name")) %></option></ItemTemplate><FooterTemplate></select></FooterTemplate>
</asp:Repeater>
<asp:PlaceHolder ID="phSelReason" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="selNonScheduelledEvent" runat="server"></asp:PlaceHolder>
<asp:Repeater ID="repEvents" runat="server">
    <HeaderTemplate><select id="selEvent" name="selEvent"></HeaderTemplate><ItemTemplate><option value="<%# Eval("pkId") %>"><%# HttpUtility.HtmlEncode(GetLable((tblEvent)Container.DataItem)) %></option></ItemTemplate><FooterTemplate></select></FooterTemplate>
</asp:Repeater>
<asp:PlaceHolder ID="phEvents" runat="server"></asp:PlaceHolder>
<asp:Repeater ID="repStation" runat="server">
    <HeaderTemplate><select id="selSchema" name="selSchema"></HeaderTemplate><ItemTemplate><optgroup label="<%# HttpUtility.HtmlEncode(Eval("name")) %>"><asp:Repeater ID="repSchemas" runat="server" DataSource='<%# GetSchema((string)Eval("pkId")) %>'><ItemTemplate><option value="<%# Eval("pkId") %>" <%# CheckSafePreSelect((string)Eval("pkId")) %>><%# HttpUtility.HtmlEncode(Eval("name")) %></option></ItemTemplate></asp:Repeater></optgroup></ItemTemplate><FooterTemplate></select></FooterTemplate>
</asp:Repeater>
<asp:PlaceHolder ID="phSchemas" runat="server"></asp:PlaceHolder>
<div id="divCommentField" runat="server"></div>
</form>
</body>
</html>
