<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualUser.ascx.cs" Inherits="ctrl_manual_ctrlManualUser" %>
<div class="manual">
    <h3>Manual: Användare</h3>
</div>
