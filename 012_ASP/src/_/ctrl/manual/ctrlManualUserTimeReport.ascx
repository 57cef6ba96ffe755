<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualUserTimeReport.ascx.cs" Inherits="ctrl_manual_ctrlManualUserTimeReport" %>
<div class="manual">
    <h3>Manual: Tidrapportering</h3>
    <p>Under Tid › Tidrapport rapporterar du din arbetade tid vecka för vecka. För varje dag visas dina pass; fyll i start- och sluttid och välj vid behov kund, projekt och aktivitet.</p>
    <p>Rapporterad tid attesteras sedan av din chef och blir underlag för lön.</p>
</div>
