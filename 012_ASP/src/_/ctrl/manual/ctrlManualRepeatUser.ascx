<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualRepeatUser.ascx.cs" Inherits="ctrl_manual_ctrlManualRepeatUser" %>
<div class="manual">
    <h3>Manual: Återkommande pass för person</h3>
</div>
