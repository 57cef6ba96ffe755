<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlContextMenuTaxiPersonalSchema.ascx.cs" Inherits="ctrl_ContextMenu_ctrlContextMenuTaxiPersonalSchema" %>
