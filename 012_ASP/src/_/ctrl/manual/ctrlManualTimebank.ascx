<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualTimebank.ascx.cs" Inherits="ctrl_manual_ctrlManualTimebank" %>
