<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualSalary.ascx.cs" Inherits="ctrl_manual_ctrlManualSalary" %>
<div class="manual">
    <h3>Manual: Löneunderlag</h3>
    <p>Under Attest och rapporter › Lön och export väljer du period och ser för varje person arbetade timmar och OB.</p>
    <p>Underlaget kan hämtas som Excel-fil eller exporteras till löneprogrammet som valts under Inställningar › Konto.</p>
</div>
