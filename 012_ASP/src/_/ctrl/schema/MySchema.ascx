<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="MySchema.ascx.cs" Inherits="ctrl_schema_MySchema" %>
<div id="divHideAckTimes" runat="server"></div>
<div id="divLblNoData" runat="server"></div>
<div id="divShowAckTimes" runat="server"></div>
<asp:Repeater ID="repEvents" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
