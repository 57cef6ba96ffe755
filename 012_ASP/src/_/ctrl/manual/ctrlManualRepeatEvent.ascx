<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualRepeatEvent.ascx.cs" Inherits="ctrl_manual_ctrlManualRepeatEvent" %>
