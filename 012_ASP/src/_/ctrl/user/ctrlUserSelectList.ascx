<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlUserSelectList.ascx.cs" Inherits="ctrl_user_ctrlUserSelectList" %>
<asp:HiddenField ID="hfctrlUserSelectUserIds" runat="server" />
<asp:PlaceHolder ID="phCheckboxAll" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phEmptyList" runat="server"></asp:PlaceHolder>
<asp:Repeater ID="repGroups" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
