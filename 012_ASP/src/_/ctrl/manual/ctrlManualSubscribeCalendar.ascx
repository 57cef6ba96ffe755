<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualSubscribeCalendar.ascx.cs" Inherits="ctrl_manual_ctrlManualSubscribeCalendar" %>
<div class="manual">
    <h3>Manual: Prenumerera på kalender</h3>
</div>
