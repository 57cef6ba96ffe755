<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualUserGroup.ascx.cs" Inherits="ctrl_manual_ctrlManualUserGroup" %>
<div class="manual">
    <h3>Manual: Personalgrupper</h3>
    <p>Personalgrupper samlar personal, till exempel per avdelning. För varje grupp väljer du vilka som är ansvariga för schema, lön och administration.</p>
    <p>En grupp kan bara tas bort när ingen personal finns i den och ingen är ansvarig för den.</p>
</div>
