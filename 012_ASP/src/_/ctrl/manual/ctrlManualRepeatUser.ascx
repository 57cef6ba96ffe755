<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualRepeatUser.ascx.cs" Inherits="ctrl_manual_ctrlManualRepeatUser" %>
