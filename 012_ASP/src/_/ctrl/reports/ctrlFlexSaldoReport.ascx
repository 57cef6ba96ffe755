<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlFlexSaldoReport.ascx.cs" Inherits="ctrl_reports_ctrlFlexSaldoReport" %>
<%@ Register TagPrefix="uc" TagName="ctrl_manual_ctrlManualFlextime" Src="~/ctrl/manual/ctrlManualFlextime.ascx" %>
<asp:TextBox ID="tbDateStart" runat="server" />
<asp:TextBox ID="tbDateEnd" runat="server" />
<asp:DropDownList ID="ddlOrderBy" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlOrderBy_SelectedIndexChanged"></asp:DropDownList>
<asp:HiddenField ID="hfLoadUser" runat="server" />
<asp:Repeater ID="repCurrentUserList" runat="server">
    <ItemTemplate><div class="user" data-uid="<%# Eval("pkId") %>"><%# HttpUtility.HtmlEncode(Eval("FirstName") + " " + Eval("LastName")) %> <%# FlexSaldoOutsideEdgeValue((string)Eval("pkId")) %></div></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repEventList" runat="server">
    <ItemTemplate><h3><%# SetCurrentList((ctrl_reports_ctrlFlexSaldoReport.FlexAndUserList)Container.DataItem) %></h3><asp:Repeater ID="repGroups" runat="server" DataSource='<%# GetGroupListBySortOrder((ctrl_reports_ctrlFlexSaldoReport.FlexAndUserList)Container.DataItem) %>'><ItemTemplate><h4><%# HttpUtility.HtmlEncode(Eval("Value")) %></h4><asp:Repeater ID="repUsers" runat="server" DataSource='<%# GetUsersForCurrentList((string)Eval("Key")) %>'><ItemTemplate><div class="user"><b><%# HttpUtility.HtmlEncode(Eval("FirstName") + " " + Eval("LastName")) %></b> <%# GetUserEmploymentRate((Ixnerix.DataAccessLayer.tblUsers)Container.DataItem) %> flexsaldo <%# FlexSaldoOutsideEdgeValue((string)Eval("pkId")) %></div></ItemTemplate></asp:Repeater></ItemTemplate></asp:Repeater></ItemTemplate>
</asp:Repeater>
<asp:PlaceHolder ID="phHasDates" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phEmptyList" runat="server"></asp:PlaceHolder>
<uc:ctrl_manual_ctrlManualFlextime ID="ucctrlManualFlexSaldoReport" runat="server" />
<asp:PlaceHolder ID="phSchemasExist" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phNoSchemaExist" runat="server"></asp:PlaceHolder>
