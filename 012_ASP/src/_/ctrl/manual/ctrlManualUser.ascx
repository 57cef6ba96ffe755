<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualUser.ascx.cs" Inherits="ctrl_manual_ctrlManualUser" %>
