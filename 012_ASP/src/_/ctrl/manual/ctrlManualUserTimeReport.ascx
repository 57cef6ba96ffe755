<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualUserTimeReport.ascx.cs" Inherits="ctrl_manual_ctrlManualUserTimeReport" %>
