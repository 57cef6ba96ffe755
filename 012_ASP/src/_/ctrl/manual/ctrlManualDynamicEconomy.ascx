<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualDynamicEconomy.ascx.cs" Inherits="ctrl_manual_ctrlManualDynamicEconomy" %>
<div class="manual">
    <h3>Manual: Dynamisk ekonomi</h3>
    <p>Ekonomi visar dag för dag personalkostnad, omsättning och timmar för de scheman och kostnadsställen du ansvarar för, och hur stor andel av omsättningen personalkostnaden är.</p>
    <p>Personalkostnaden räknas fram ur de schemalagda passen och personalens lön; omsättningen är den som rapporterats per dag.</p>
</div>
