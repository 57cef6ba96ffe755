<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlEditSchemaTaxi.ascx.cs" Inherits="ctrl_schema_ctrlEditSchemaTaxi" %>
<%@ Register TagPrefix="uc" TagName="ctrl_schema_ctrlEditSchema2" Src="~/ctrl/schema/ctrlEditSchema2.ascx" %>
<uc:ctrl_schema_ctrlEditSchema2 ID="CtrlEditSchema1" runat="server" />
