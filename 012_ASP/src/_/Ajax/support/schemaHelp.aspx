<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="schemaHelp.aspx.cs" Inherits="Ajax_support_schemaHelp" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>Hjälp för schemat</title></head>
<body>
<form id="form1" runat="server">
<h3>Hjälp för schemat</h3>
<p>Schemat visar en vecka i taget, en rad per person och en kolumn per dag. Byt vecka med Föregående vecka och Nästa vecka, och byt schema i listan överst.</p>
<p>Klicka på ett pass för att se vad du kan göra med det: anmäla frånvaro eller sjukdom, ge bort passet, begära byte eller avbokning, se kontaktuppgifter eller skicka meddelande.</p>
<div style="display:<%= IsRealSchemaOwnerDisplay() %>">
    <h4>För schemaläggare</h4>
    <p>Lägg till pass med Lägg till pass: välj person, datum och passmall eller egen tid. I passets meny kan du också redigera, dela och ta bort passet, göra om det till behov eller göra det till spökpass.</p>
    <p>Förfrågningar från personalen kommer som meddelanden under Start › Meddelanden.</p>
</div>
</form>
</body>
</html>
