<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlDynamicEconomyReport.ascx.cs" Inherits="ctrl_reports_ctrlDynamicEconomyReport" %>
<li id="liCustomerTab" runat="server"></li>
<asp:PlaceHolder ID="phCustomerTab" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phEmptyList" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phHasNoDates" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phInvalidDate" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phListLoaded" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phNoUnitsInList" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phUnitsExist" runat="server"></asp:PlaceHolder>
<asp:Repeater ID="repCustomers" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repTotal" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repUnits" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repUnits2" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:TextBox ID="tbDateEnd" runat="server" />
<asp:TextBox ID="tbDateStart" runat="server" />
