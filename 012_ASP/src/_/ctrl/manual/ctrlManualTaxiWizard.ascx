<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualTaxiWizard.ascx.cs" Inherits="ctrl_manual_ctrlManualTaxiWizard" %>
<div class="manual">
    <h3>Manual: Taxiguiden</h3>
</div>
