<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualSchemaUser.ascx.cs" Inherits="ctrl_manual_ctrlManualSchemaUser" %>
<div class="manual">
    <h3>Manual: Schema för anställda</h3>
    <p>Under Schema ser du dina och dina kollegors pass vecka för vecka. Klicka på ett av dina pass för att anmäla frånvaro eller sjukdom, ge bort passet till en kollega eller begära byte eller avbokning, om schemat tillåter det.</p>
    <p>Din förfrågan går till schemaläggaren, och svaret kommer som meddelande eller sms. Lediga pass i behovsschemat kan du anmäla intresse för.</p>
</div>
