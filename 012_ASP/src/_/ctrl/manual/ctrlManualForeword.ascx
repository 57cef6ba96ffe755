<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualForeword.ascx.cs" Inherits="ctrl_manual_ctrlManualForeword" %>
<div class="manual">
    <h3>Manual: Förord</h3>
</div>
