<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlSchemaTaxiUsers.ascx.cs" Inherits="ctrl_taxi_ctrlSchemaTaxiUsers" %>
<%@ Register TagPrefix="uc" TagName="ctrl_schema_ctrlSchemaType3" Src="~/ctrl/schema/ctrlSchemaType3.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlTaxiSchemaPicker" Src="~/ctrl/inner/ctrlTaxiSchemaPicker.ascx" %>
<uc:ctrl_schema_ctrlSchemaType3 ID="ctrlSchemaUser1" runat="server" />
<uc:ctrl_inner_ctrlTaxiSchemaPicker ID="ctrlTaxiSchemaPicker1" runat="server" />
