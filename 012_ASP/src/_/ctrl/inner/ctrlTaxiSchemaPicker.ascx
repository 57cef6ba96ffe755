<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlTaxiSchemaPicker.ascx.cs" Inherits="ctrl_inner_ctrlTaxiSchemaPicker" %>
<span class="taxiSchemaPicker">Taxischema:
<select name="ddlSchema" onchange="<%= Page.ClientScript.GetPostBackEventReference(this, "setSchema:ddlSchema") %>">
<asp:Repeater ID="repStations" runat="server">
    <ItemTemplate><optgroup label="<%# HttpUtility.HtmlEncode(Eval("name")) %>"><asp:Repeater ID="repSchemas" runat="server" DataSource='<%# GetSchema((string)Eval("pkId")) %>'><ItemTemplate><option value="<%# Eval("pkId") %>" <%# IsSelected((string)Eval("pkId")) %>><%# HttpUtility.HtmlEncode(Eval("name")) %><%# IsActive((bool)Eval("IsEnabled")) %></option></ItemTemplate></asp:Repeater></optgroup></ItemTemplate>
</asp:Repeater>
</select></span>
<asp:HiddenField ID="ddlSchemaSelectedValue" runat="server" />
