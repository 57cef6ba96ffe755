<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualSchemaAdmin.ascx.cs" Inherits="ctrl_manual_ctrlManualSchemaAdmin" %>
<div class="manual">
    <h3>Manual: Schema för schemaläggare</h3>
</div>
