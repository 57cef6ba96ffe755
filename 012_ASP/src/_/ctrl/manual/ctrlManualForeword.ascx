<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualForeword.ascx.cs" Inherits="ctrl_manual_ctrlManualForeword" %>
<div class="manual">
    <h3>Manual: Förord</h3>
    <p>Välkommen! Här planerar ni scheman, rapporterar och attesterar tid och tar fram underlag för lön och fakturering.</p>
    <p>Menyn leder till de olika delarna: Start (din startsida, din tid, meddelanden, ditt schema och dina inställningar), Schema, Tid, Attest och rapporter, Personal och Inställningar. Vilka delar du ser beror på din behörighet och på vilka moduler företaget har. Under Start › Hjälp finns manualen och vanliga frågor.</p>
</div>
