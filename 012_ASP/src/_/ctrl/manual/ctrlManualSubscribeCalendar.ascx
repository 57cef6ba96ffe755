<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualSubscribeCalendar.ascx.cs" Inherits="ctrl_manual_ctrlManualSubscribeCalendar" %>
