<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualUser.ascx.cs" Inherits="ctrl_manual_ctrlManualUser" %>
<div class="manual">
    <h3>Manual: Användare</h3>
    <p>Under Personal › Personal lägger du upp och ändrar personal: namn, användarnamn, lösenord, mobilnummer, e-post, personalgrupp, behörighet (Användare, Schemaläggare eller Administratör) och månads- eller timlön.</p>
    <p>En person som har varit schemalagd kan inte tas bort; inaktivera personen i stället. Hur många aktiva användare ni kan ha beror på er licens.</p>
</div>
