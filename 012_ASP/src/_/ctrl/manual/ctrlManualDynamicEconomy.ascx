<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualDynamicEconomy.ascx.cs" Inherits="ctrl_manual_ctrlManualDynamicEconomy" %>
