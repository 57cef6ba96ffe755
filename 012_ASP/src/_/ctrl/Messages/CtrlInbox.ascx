<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlMessage.ascx.cs" Inherits="ctrl_Messages_CtrlInbox" %>
<button id="btnMailReply" runat="server" type="button"></button>
<asp:Label ID="lblBody" runat="server" />
<asp:Label ID="lblDate" runat="server" />
<asp:Label ID="lblNoMsg" runat="server" />
<asp:Label ID="lblNoSentMsg" runat="server" />
<asp:Label ID="lblToFrom" runat="server" />
<asp:Repeater ID="repListMail" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repMailList" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
