<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlSchemaTaxiUsers.ascx.cs" Inherits="ctrl_taxi_ctrlSchemaTaxiUsers" %>
<%@ Register TagPrefix="uc" TagName="ctrl_schema_ctrlSchemaType3" Src="~/ctrl/schema/ctrlSchemaType3.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlTaxiSchemaPicker" Src="~/ctrl/inner/ctrlTaxiSchemaPicker.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_ContextMenu_ctrlContextMenuTaxiPersonalSchema" Src="~/ctrl/ContextMenu/ctrlContextMenuTaxiPersonalSchema.ascx" %>
<uc:ctrl_inner_ctrlTaxiSchemaPicker ID="ctrlTaxiSchemaPicker1" runat="server" />
<%-- the drivers' week on the taxi schema; a shift's menu is the taxi one, for the schema's owners and those who may edit their own shifts --%>
<% ctrlContextMenuTaxiPersonalSchema1.IsOwnerSchema = ctrlSchemaUser1.IsOwnerSchema(); ctrlContextMenuTaxiPersonalSchema1.CanEditOwnEvents = ctrlSchemaUser1.CanEditOwnEvents(); %>
<uc:ctrl_ContextMenu_ctrlContextMenuTaxiPersonalSchema ID="ctrlContextMenuTaxiPersonalSchema1" runat="server" />
<uc:ctrl_schema_ctrlSchemaType3 ID="ctrlSchemaUser1" runat="server" />
