<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualStation.ascx.cs" Inherits="ctrl_manual_ctrlManualStation" %>
<div class="manual">
    <h3>Manual: Arbetsplatser</h3>
</div>
