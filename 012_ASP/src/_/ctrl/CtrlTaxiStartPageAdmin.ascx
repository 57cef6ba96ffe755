<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CtrlTaxiStartPageAdmin.ascx.cs" Inherits="ctrl_CtrlTaxiStartPageAdmin" %>
<%@ Register TagPrefix="uc" TagName="ctrl_news_ctrlNewsFromIxnerix" Src="~/ctrl/news/ctrlNewsFromIxnerix.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlTaxiSchemaPicker" Src="~/ctrl/inner/ctrlTaxiSchemaPicker.ascx" %>
<%-- the taxi schema that Taxischema and Förare show is chosen here first --%>
<uc:ctrl_inner_ctrlTaxiSchemaPicker ID="ctrlTaxiSchemaPicker1" runat="server" SchemaType="2" />
<div class="taxiStart"><%= Text %></div>
<asp:Panel ID="pnlEditText" runat="server"><a href="javascript:OpenDialog('/TextEditor.aspx?key=<%= TextId %>', 'Redigera text', 700, 500);">Redigera texten</a></asp:Panel>
<asp:Panel ID="pnlAdmin" runat="server">
    <ul>
        <li><a href="taxischema.aspx">Taxischema</a>: fordonens pass och bokningar</li>
        <li><a href="fordon.aspx">Fordon</a>, <a href="taxischeman.aspx">Taxischeman</a>, <a href="taxipassmallar.aspx">Taxipassmallar</a></li>
        <li><a href="statisktschema.aspx">Statiskt schema</a>: samma pass varje dag på valda fordon</li>
    </ul>
</asp:Panel>
<asp:Panel ID="pnlBoss" runat="server">
    <ul>
        <li><a href="taxischema.aspx">Taxischema</a>: fordonens pass och bokningar</li>
        <li><a href="forare.aspx">Förare</a>: förarnas veckoschema</li>
    </ul>
</asp:Panel>
<asp:Panel ID="pnlUser" runat="server">
    <ul><li><a href="forare.aspx">Förare</a>: ditt schema</li></ul>
</asp:Panel>
<div class="taxiStart"><%= Text2 %></div>
<asp:Panel ID="pnlEditText2" runat="server"><a href="javascript:OpenDialog('/TextEditor.aspx?key=<%= Text2Id %>', 'Redigera text', 700, 500);">Redigera texten för din behörighet</a></asp:Panel>
<div id="divTaxiToday"></div>
<asp:Panel ID="pnlNewsFromResursbokning" runat="server"><uc:ctrl_news_ctrlNewsFromIxnerix ID="ctrlNewsFromIxnerix1" runat="server" /></asp:Panel>
<script type="text/javascript">
// Today's shifts of the vehicles and the user's own bookings (Ajax/taxi/BookableItemSchemaToday.aspx), booked through their menu.
function DialogChanged() {
    $('#divTaxiToday').load('/Ajax/taxi/BookableItemSchemaToday.aspx #divBookableItemSchemaToday');
}
$(function () {
    DialogChanged();
    TaxiContextMenu('#divTaxiToday .clickablePass');
});
</script>
