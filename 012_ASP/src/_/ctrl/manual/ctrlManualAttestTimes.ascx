<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualAttestTimes.ascx.cs" Inherits="ctrl_manual_ctrlManualAttestTimes" %>
