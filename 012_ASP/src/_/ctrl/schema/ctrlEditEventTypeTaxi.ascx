<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlEditEventTypeTaxi.ascx.cs" Inherits="ctrl_schema_ctrlEditEventTypeTaxi" %>
<%@ Register TagPrefix="uc" TagName="ctrl_schema_ctrlEditEventType" Src="~/ctrl/schema/ctrlEditEventType.ascx" %>
<uc:ctrl_schema_ctrlEditEventType ID="CtrlEditEventType1" runat="server" />
