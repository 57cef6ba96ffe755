<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CtrlTemplateCrudList2.ascx.cs" Inherits="ctrl_templates_CtrlTemplateCrudList2" %>
<asp:PlaceHolder ID="phBottom" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phFilterBottom" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phFilterTop" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phFilterTopAutoCombo" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phMain" runat="server"></asp:PlaceHolder>
<asp:Repeater ID="repCrudItems" runat="server">
    <HeaderTemplate><ul class="crudList"></HeaderTemplate><ItemTemplate><li class="<%# (string)Eval("Key") == hfId.Value ? "selected" : "" %>"><a href="?sk=<%# HttpUtility.UrlEncode((string)Eval("Key")) %>"><%# Eval("Value") %></a></li></ItemTemplate><FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
<asp:Repeater ID="repCrudSelectItems" runat="server">
    <HeaderTemplate><select class="crudSelect" onchange="__doPostBack('<%# UniqueID %>', 'crudItemClick:' + this.value);"><option value=""></option></HeaderTemplate><ItemTemplate><option value="<%# Eval("Key") %>" <%# (string)Eval("Key") == hfId.Value ? "selected=\"selected\"" : "" %>><%# HttpUtility.HtmlEncode(HttpUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Replace((string)Eval("Value"), "<[^>]*>", ""))) %></option></ItemTemplate><FooterTemplate></select></FooterTemplate>
</asp:Repeater>
<asp:Button ID="btnAdd" runat="server" Text="Lägg till ny" OnClick="btnAdd_Click" />
<asp:Button ID="btnAdd2" runat="server" Text="Lägg till ny" style="display:none" />
<asp:Button ID="btnDeleteDialog" runat="server" Text="Ta bort" OnClientClick="return false;" />
<asp:Button ID="btnUpdate" runat="server" Text="Spara" OnClick="btnUpdate_Click" />
<div id="divNewInfo" runat="server"></div>
<div id="divNoRightsWarning" runat="server"></div>
<asp:HiddenField ID="hfId" runat="server" />
<asp:Button ID="btnDelete" runat="server" Text="Ta bort" OnClick="btnDelete_Click" style="display:none" />
<script type="text/javascript">$('#<%= btnDeleteDialog.ClientID %>').click(function () { if (confirm('<%= HttpUtility.JavaScriptStringEncode(DeleteText) %>')) $('#<%= btnDelete.ClientID %>').click(); });</script>
