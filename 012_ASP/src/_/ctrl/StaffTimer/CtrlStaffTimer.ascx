<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CtrlStaffTimer.ascx.cs" Inherits="ctrl_StaffTimer_CtrlStaffTimer" %>
<asp:Label ID="Label1" runat="server" />
<asp:Label ID="tbCompanyName" runat="server" />
<asp:Label ID="Label2" runat="server" />
<asp:Label ID="tbOrgnr" runat="server" />
<asp:Label ID="Label3" runat="server" />
<asp:Label ID="tbWorkplaceName" runat="server" />
<asp:Label ID="Label4" runat="server" />
<asp:Label ID="tbWorkplaceAddress" runat="server" />
<asp:PlaceHolder ID="phCompanyInfo" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phTabsAdmin" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phTabsMyTime" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phTabsTaxInspector" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phRefreshButton" runat="server"></asp:PlaceHolder>
<div id="divPrint" runat="server"></div>
<asp:TextBox ID="tbDateStart" runat="server" />
<asp:TextBox ID="tbDateEnd" runat="server" />
<asp:PlaceHolder ID="phTabsTaxInspectorDate" runat="server"></asp:PlaceHolder>
<asp:Repeater ID="repStations2" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repTaxInfo" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repStations" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repTaxOnlyLogins" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
