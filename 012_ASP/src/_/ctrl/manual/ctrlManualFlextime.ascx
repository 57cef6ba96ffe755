<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualFlextime.ascx.cs" Inherits="ctrl_manual_ctrlManualFlextime" %>
<div class="manual">
    <h3>Manual: Flextid</h3>
    <p>Flexsaldot är skillnaden mellan attesterad tid och den ordinarie arbetstiden (minuter per arbetsdag under Inställningar › Konto). Här ser du varje persons saldo och hur det ändrats pass för pass.</p>
    <p>Vilka som har flextid, största och minsta tillåtna saldo och om saldot nollställs väljs under Inställningar › Konto.</p>
</div>
