<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualForeword.ascx.cs" Inherits="ctrl_manual_ctrlManualForeword" %>
