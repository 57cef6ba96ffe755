<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualUserGroup.ascx.cs" Inherits="ctrl_manual_ctrlManualUserGroup" %>
