<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlSchemaTaxi.ascx.cs" Inherits="ctrl_taxi_ctrlSchemaTaxi" %>
<%@ Register TagPrefix="uc" TagName="ctrl_ContextMenu_ctrlContextMenuBookableItemSchema" Src="~/ctrl/ContextMenu/ctrlContextMenuBookableItemSchema.ascx" %>
<asp:Panel ID="pnlEmptySchema" runat="server"></asp:Panel>
<asp:Repeater ID="repObjectList" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<uc:ctrl_ContextMenu_ctrlContextMenuBookableItemSchema ID="ctrlContextMenu1" runat="server" />
