<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualFlextime.ascx.cs" Inherits="ctrl_manual_ctrlManualFlextime" %>
