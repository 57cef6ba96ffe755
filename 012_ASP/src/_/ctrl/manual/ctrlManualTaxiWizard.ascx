<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualTaxiWizard.ascx.cs" Inherits="ctrl_manual_ctrlManualTaxiWizard" %>
<div class="manual">
    <h3>Manual: Taxiguiden</h3>
    <p>Välj taxischema och period. Skriv in passens start- och sluttid, en rad per pass, och kryssa i fordonen.
    "Skapa pass" lägger ut varje pass varje dag i perioden på alla valda fordon. Förarna bokas sedan på passen i taxischemat.</p>
</div>
