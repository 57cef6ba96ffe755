<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlOverview.ascx.cs" Inherits="ctrl_reports_ctrlOverview" %>
<asp:PlaceHolder ID="phFullAccess" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phNoAccess" runat="server"></asp:PlaceHolder>
<asp:Repeater ID="redStation" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:Button ID="tbSaveTurnoverYesterday" runat="server" Text="tbSaveTurnoverYesterday" OnClick="tbSaveTurnoverYesterday_Click" />
