<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualSchema.ascx.cs" Inherits="ctrl_manual_ctrlManualSchema" %>
