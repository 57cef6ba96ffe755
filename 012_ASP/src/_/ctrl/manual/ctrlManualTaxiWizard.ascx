<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualTaxiWizard.ascx.cs" Inherits="ctrl_manual_ctrlManualTaxiWizard" %>
<div class="manual">
    <h3>Manual: Taxiguiden</h3>
    <p>Guiden lägger ut ett statiskt schema för bilarna: välj fordon, vilka dagar och tider passen ska gå och för vilken period.</p>
    <p>Passen skapas på taxischemat, där förarna sedan bokas på dem.</p>
</div>
