<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualSalary.ascx.cs" Inherits="ctrl_manual_ctrlManualSalary" %>
