<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualDynamicEconomy.ascx.cs" Inherits="ctrl_manual_ctrlManualDynamicEconomy" %>
<div class="manual">
    <h3>Manual: Dynamisk ekonomi</h3>
</div>
