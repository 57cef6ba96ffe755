<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlSchemaStaticWizard.ascx.cs" Inherits="ctrl_schema_ctrlSchemaStaticWizard" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlTaxiSchemaPicker" Src="~/ctrl/inner/ctrlTaxiSchemaPicker.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_object_ctrlObjectSelectList" Src="~/ctrl/object/ctrlObjectSelectList.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_manual_ctrlManualTaxiWizard" Src="~/ctrl/manual/ctrlManualTaxiWizard.ascx" %>
<uc:ctrl_inner_ctrlTaxiSchemaPicker ID="ctrlTaxiSchemaPicker1" runat="server" />
<input type="text" id="fromDate" runat="server" />
<input type="text" id="toDate" runat="server" />
<uc:ctrl_object_ctrlObjectSelectList ID="ctrlObjectSelectList1" runat="server" />
<uc:ctrl_manual_ctrlManualTaxiWizard ID="ctrlManualTaxiWizard1" runat="server" />
