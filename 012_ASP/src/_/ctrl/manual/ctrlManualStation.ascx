<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualStation.ascx.cs" Inherits="ctrl_manual_ctrlManualStation" %>
