<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualUserGroup.ascx.cs" Inherits="ctrl_manual_ctrlManualUserGroup" %>
<div class="manual">
    <h3>Manual: Personalgrupper</h3>
</div>
