<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualSchema.ascx.cs" Inherits="ctrl_manual_ctrlManualSchema" %>
<div class="manual">
    <h3>Manual: Schema</h3>
</div>
