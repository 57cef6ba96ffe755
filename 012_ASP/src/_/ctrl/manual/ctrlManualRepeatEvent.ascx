<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualRepeatEvent.ascx.cs" Inherits="ctrl_manual_ctrlManualRepeatEvent" %>
<div class="manual">
    <h3>Manual: Återkommande pass</h3>
</div>
