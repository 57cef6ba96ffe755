<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualEditEventType.ascx.cs" Inherits="ctrl_manual_ctrlManualEditEventType" %>
<div class="manual">
    <h3>Manual: Passmallar</h3>
    <p>En passmall är ett pass som används ofta: namn, start- och sluttid, inkluderad rast och färg. Välj en mall i listan för att ändra den, eller skapa en ny.</p>
    <p>Till mallen kan du lägga timklasser (till exempel OB) med tider och faktor; de följer med passen till lön och export. En mall som används på scheman kan inte tas bort, men den kan inaktiveras.</p>
</div>
