<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualSchema.ascx.cs" Inherits="ctrl_manual_ctrlManualSchema" %>
<div class="manual">
    <h3>Manual: Schema</h3>
    <p>Schemat visar passen vecka för vecka, en rad per person och en kolumn per dag. Välj schema överst och bläddra med Föregående vecka och Nästa vecka.</p>
    <p>Ett pass visar tid och passmall. Klicka på ett pass för att se vad du kan göra med det. Under Start › Mitt schema ser du bara dina egna pass.</p>
</div>
