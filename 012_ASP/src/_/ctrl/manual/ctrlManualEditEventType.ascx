<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualEditEventType.ascx.cs" Inherits="ctrl_manual_ctrlManualEditEventType" %>
