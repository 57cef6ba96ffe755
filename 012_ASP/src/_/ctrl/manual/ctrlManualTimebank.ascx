<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualTimebank.ascx.cs" Inherits="ctrl_manual_ctrlManualTimebank" %>
<div class="manual">
    <h3>Manual: Timbank</h3>
</div>
