<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualRepeatEvent.ascx.cs" Inherits="ctrl_manual_ctrlManualRepeatEvent" %>
<div class="manual">
    <h3>Manual: Återkommande pass</h3>
    <p>Här upprepar du ett pass: välj veckodagar, hur många veckor det ska vara mellan gångerna och från vilket datum. Ange antingen ett slutdatum eller hur många gånger passet ska upprepas.</p>
    <p>Passen får samma tid, passmall och person som originalet. Pass som skulle krocka med personens andra pass visas efteråt.</p>
</div>
