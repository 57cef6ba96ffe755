<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualAttestTimes.ascx.cs" Inherits="ctrl_manual_ctrlManualAttestTimes" %>
<div class="manual">
    <h3>Manual: Attestera tider</h3>
</div>
