<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlFlexSaldoReport.ascx.cs" Inherits="ctrl_reports_ctrlFlexSaldoReport" %>
<%@ Register TagPrefix="uc" TagName="ctrl_manual_ctrlManualFlextime" Src="~/ctrl/manual/ctrlManualFlextime.ascx" %>
<h1>Flexsaldo</h1>
<asp:PlaceHolder ID="phNoSchemaExist" runat="server" Visible="false"><p>Du är inte ägare till något schema, därför finns det inga flexsaldon att visa.</p></asp:PlaceHolder>
<asp:PlaceHolder ID="phSchemasExist" runat="server">
<div class="reportFilter">
    Period <asp:TextBox ID="tbDateStart" runat="server" CssClass="date" /> - <asp:TextBox ID="tbDateEnd" runat="server" CssClass="date" />
    <asp:DropDownList ID="ddlOrderBy" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlOrderBy_SelectedIndexChanged"><asp:ListItem Value="0" Text="Flextid" /></asp:DropDownList>
    <asp:HiddenField ID="hfLoadUser" runat="server" />
    <asp:Repeater ID="repCurrentUserList" runat="server">
        <HeaderTemplate>Anställd <select id="selLoadUser" onchange="document.getElementById('<%# hfLoadUser.ClientID %>').value = this.value"><option value="-1">-- Alla med flextid --</option></HeaderTemplate>
        <ItemTemplate><option value="<%# Eval("pkId") %>" <%# (string)Eval("pkId") == hfLoadUser.Value ? "selected" : "" %>><%# HttpUtility.HtmlEncode(Eval("FirstName") + " " + Eval("LastName")) %></option></ItemTemplate>
        <FooterTemplate></select></FooterTemplate>
    </asp:Repeater>
    <input type="button" value="Visa" onclick="<%= Page.ClientScript.GetPostBackEventReference(this, "setDate:1") %>" />
</div>
<asp:PlaceHolder ID="phEmptyList" runat="server"><p>Välj period och tryck på Visa.</p></asp:PlaceHolder>
<asp:PlaceHolder ID="phHasDates" runat="server" Visible="false">
<asp:Repeater ID="repEventList" runat="server">
    <ItemTemplate><%# SetCurrentList((ctrl_reports_ctrlFlexSaldoReport.FlexAndUserList)Container.DataItem) %>
    <asp:Repeater ID="repGroups" runat="server" DataSource='<%# GetGroupListBySortOrder((ctrl_reports_ctrlFlexSaldoReport.FlexAndUserList)Container.DataItem) %>'><ItemTemplate><h3><%# SetCurrentSortGroup((string)Eval("Value")) %><%# HttpUtility.HtmlEncode(Eval("Key")) %></h3>
        <table class="list">
        <tr><th>Namn</th><th>Flexsaldo (min)</th><th>Händelse</th><th>Datum</th></tr>
        <asp:Repeater ID="repUsers" runat="server" DataSource='<%# GetUsersForCurrentList((string)Eval("Value")) %>'><ItemTemplate><tr class="<%# FlexSaldoOutsideEdgeValue((string)Eval("pkId")) %>"><td><%# HttpUtility.HtmlEncode(Eval("FirstName") + " " + Eval("LastName")) %></td><td><asp:Repeater ID="repFlex" runat="server" DataSource='<%# ListUsersAndFlexTimes((string)Eval("pkId")) %>'><ItemTemplate><%# Eval("FlexTime.flexSaldo") %></ItemTemplate></asp:Repeater></td><td></td><td></td></tr>
            <asp:Repeater ID="repHistory" runat="server" DataSource='<%# FlexTimeHistoryList(FlexTimeId((string)Eval("pkId")), (string)Eval("pkId")) %>'><ItemTemplate><tr class="flexHistory"><td></td><td><%# Eval("flexSaldo") %> (<%# FlexSaldoBeforeChange((int)Eval("fkFlexTimeId"), (string)Eval("fkUserId"), (DateTime)Eval("createdDate")) %> &rarr; <%# FlexSaldoAfterChange((int)Eval("fkFlexTimeId"), (string)Eval("fkUserId"), (DateTime)Eval("createdDate")) %>)</td><td><%# EventType((int)Eval("fkFlexTimeId"), Container.ItemIndex, (string)Eval("fkUserId")) %></td><td><%# Eval("createdDate", "{0:yyyy-MM-dd HH:mm}") %></td></tr></ItemTemplate></asp:Repeater>
        </ItemTemplate></asp:Repeater>
        </table>
    </ItemTemplate></asp:Repeater>
    </ItemTemplate>
</asp:Repeater>
</asp:PlaceHolder>
</asp:PlaceHolder>
<uc:ctrl_manual_ctrlManualFlextime ID="ucctrlManualFlexSaldoReport" runat="server" />
