<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrl_inner_ctrlSchemaSelectPicker.ascx.cs" Inherits="ctrl_inner_ctrlSchemaSelectPicker" %>
<%@ Import Namespace="System.Linq" %>
<select id="<%= ClientID %>" class="schemaSelectPicker">
<asp:PlaceHolder ID="phShowNoneOption" runat="server"><option value="-1">- Alla scheman -</option></asp:PlaceHolder>
<asp:Repeater ID="repStations" runat="server">
    <ItemTemplate><optgroup label="<%# HttpUtility.HtmlAttributeEncode((string)Eval("name")) %>"><%# string.Join("", GetSchema((string)Eval("pkId")).Select(s => "<option value=\"" + s.pkId + "\"" + (s.pkId == SelectedValue ? " selected=\"selected\"" : "") + ">" + HttpUtility.HtmlEncode(s.name) + IsActive(s.IsEnabled) + "</option>")) %></optgroup></ItemTemplate>
</asp:Repeater>
</select>
