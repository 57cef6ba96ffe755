<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlContextMenuRegularSchema.ascx.cs" Inherits="ctrl_ContextMenu_ctrlContextMenuRegularSchema" %>
