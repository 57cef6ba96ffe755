<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualRepeatUser.ascx.cs" Inherits="ctrl_manual_ctrlManualRepeatUser" %>
<div class="manual">
    <h3>Manual: Återkommande pass för person</h3>
    <p>Här upprepar du alla pass som de valda personerna har under en period, till exempel en vecka, framåt i tiden.</p>
    <p>Välj personer, perioden som ska upprepas och från vilket datum; ange sedan ett slutdatum eller hur många gånger perioden ska upprepas.</p>
</div>
