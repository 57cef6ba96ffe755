<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlStaffTimerOverview.ascx.cs" Inherits="ctrl_StaffTimer_ctrlStaffTimerOverview" %>
<asp:Repeater ID="ddlStations" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:PlaceHolder ID="phStationSelecter" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phTaxTabSelect" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phHistoryTabSelect" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phLoggedInTabSelect" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phLogTabSelect" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phTaxTab" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phHistoryTab" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phLoggedInTab" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phLogTab" runat="server"></asp:PlaceHolder>
<asp:HiddenField ID="hfStationId" runat="server" />
