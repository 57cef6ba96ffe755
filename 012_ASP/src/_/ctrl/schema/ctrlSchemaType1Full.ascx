<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlSchemaType1Full.ascx.cs" Inherits="ctrl_schema_ctrlSchemaType1Full" %>
<%@ Register TagPrefix="uc" TagName="ctrl_schema_ctrlSchemaType1" Src="~/ctrl/schema/ctrlSchemaType1.ascx" %>
<uc:ctrl_schema_ctrlSchemaType1 ID="ctrlSchemaType11" runat="server" />
