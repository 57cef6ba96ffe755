<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualSalary.ascx.cs" Inherits="ctrl_manual_ctrlManualSalary" %>
<div class="manual">
    <h3>Manual: Löneunderlag</h3>
    <p>Under Attest och rapporter &rarr; Lönerapport väljer du period, och vid behov en anställd eller ett arbetsställe, och trycker på Visa.
    Rapporten visar varje anställds pass med schematid och attesterad tid samt summan av timmar, OB, frånvaro och flex, grupperat per avtal
    och efter vald sortering (anställd, arbetsställe eller schema).</p>
    <p>Med knapparna under perioden exporteras underlaget till Excel eller, om modulen finns, som fil till löneprogrammet (Visma, PAXml eller Hogia).
    Företag som använder tidrapport eller stämpelklocka får bara attesterade pass i lönefilerna.</p>
</div>
