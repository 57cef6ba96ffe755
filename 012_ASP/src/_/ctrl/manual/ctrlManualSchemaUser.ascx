<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualSchemaUser.ascx.cs" Inherits="ctrl_manual_ctrlManualSchemaUser" %>
