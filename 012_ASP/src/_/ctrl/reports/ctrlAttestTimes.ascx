<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlAttestTimes.ascx.cs" Inherits="ctrl_reports_ctrlAttestTimes" %>
<asp:HiddenField ID="hfStationAttest" runat="server" />
<asp:HiddenField ID="hfUserAttest" runat="server" />
<asp:PlaceHolder ID="phAttestTimes" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phEmptyList" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phNoAccessAttestTimes" runat="server"></asp:PlaceHolder>
<asp:RadioButton ID="rbOrderByPersGroup" runat="server" />
<asp:RadioButton ID="rbOrderBySchema" runat="server" />
<asp:RadioButton ID="rbOrderByStation" runat="server" />
<asp:RadioButton ID="rbShowAttested" runat="server" />
<asp:Repeater ID="repEmployeeGroup" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repFilterGroups" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repGroups" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repStationGroup" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:TextBox ID="tbDateEnd" runat="server" />
<asp:TextBox ID="tbDateStart" runat="server" />
