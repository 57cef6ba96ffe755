<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualTimebank.ascx.cs" Inherits="ctrl_manual_ctrlManualTimebank" %>
<div class="manual">
    <h3>Manual: Timbank</h3>
    <p>Tidbanken visar för en period varje persons saldo av sparade timmar, både för schemalagd personal och för övrig personal.</p>
    <p>Välj period och om bara attesterad tid ska räknas.</p>
</div>
