<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualSchemaUser.ascx.cs" Inherits="ctrl_manual_ctrlManualSchemaUser" %>
<div class="manual">
    <h3>Manual: Schema för anställda</h3>
</div>
