<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrl_schema_ctrlEventSelectList.ascx.cs" Inherits="ctrl_schema_ctrlEventSelectList" %>
<asp:PlaceHolder ID="phEmptyList" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phCheckboxAll" runat="server"></asp:PlaceHolder>
<asp:Repeater ID="eventData" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
