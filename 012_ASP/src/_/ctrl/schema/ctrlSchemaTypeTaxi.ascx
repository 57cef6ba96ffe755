<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlSchemaTypeTaxi.ascx.cs" Inherits="ctrl_schema_ctrlSchemaTypeTaxi" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlTaxiSchemaPicker" Src="~/ctrl/inner/ctrlTaxiSchemaPicker.ascx" %>
<uc:ctrl_inner_ctrlTaxiSchemaPicker ID="ctrlTaxiSchemaPicker1" runat="server" />
<div id="divAddObject" runat="server"></div>
<div id="divJobRequest" runat="server"></div>
<asp:Panel ID="pnlSchema" runat="server"></asp:Panel>
