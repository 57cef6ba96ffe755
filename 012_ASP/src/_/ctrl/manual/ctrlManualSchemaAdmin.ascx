<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualSchemaAdmin.ascx.cs" Inherits="ctrl_manual_ctrlManualSchemaAdmin" %>
