<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualFlextime.ascx.cs" Inherits="ctrl_manual_ctrlManualFlextime" %>
<div class="manual">
    <h3>Manual: Flextid</h3>
</div>
