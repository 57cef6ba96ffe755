<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualTaxiWizard.ascx.cs" Inherits="ctrl_manual_ctrlManualTaxiWizard" %>
