<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualSchemaAdmin.ascx.cs" Inherits="ctrl_manual_ctrlManualSchemaAdmin" %>
<div class="manual">
    <h3>Manual: Schema för schemaläggare</h3>
    <p>Som schemaläggare lägger du till pass med Lägg till pass: välj person, datum och passmall eller egen tid. Klicka på ett pass för att redigera det, ta bort det, dela det, göra om det till behov, registrera frånvaro eller skicka meddelande till personen.</p>
    <p>Behovsschemat visar pass som ännu saknar personal. Återkommande pass och Rullande schema lägger ut samma pass vecka efter vecka. Personalens förfrågningar om byte, avbokning och ledighet kommer som meddelanden och kan besvaras här eller med sms.</p>
</div>
