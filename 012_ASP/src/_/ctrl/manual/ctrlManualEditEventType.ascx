<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualEditEventType.ascx.cs" Inherits="ctrl_manual_ctrlManualEditEventType" %>
<div class="manual">
    <h3>Manual: Passmallar</h3>
</div>
