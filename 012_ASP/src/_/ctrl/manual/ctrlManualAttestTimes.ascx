<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualAttestTimes.ascx.cs" Inherits="ctrl_manual_ctrlManualAttestTimes" %>
<div class="manual">
    <h3>Manual: Attestera tider</h3>
    <p>Under Attest och rapporter › Attestera går du igenom personalens tid för en period. För varje person visas passen med schematid, rapporterad tid och stämplad tid; vilken tid som föreslås styrs av inställningen Attesttid hämtas från under Inställningar › Konto.</p>
    <p>Attesterad tid blir underlag för lön och export, och om Attestering justerar flexsaldot är valt under Inställningar › Konto ändras flexsaldot för den som har flextid.</p>
</div>
