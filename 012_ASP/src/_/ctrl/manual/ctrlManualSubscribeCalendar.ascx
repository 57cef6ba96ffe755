<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualSubscribeCalendar.ascx.cs" Inherits="ctrl_manual_ctrlManualSubscribeCalendar" %>
<div class="manual">
    <h3>Manual: Prenumerera på kalender</h3>
    <p>Dina pass kan visas i kalendern i din telefon eller dator (till exempel Outlook, Google Kalender eller iPhone). Lägg till en kalenderprenumeration på adressen nedan, så hämtar kalendern dina pass själv, så långt framåt som företaget visar schemat.</p>
    <% if (IxbeDex.CurrentUser.User != null) { %>
    <p><a href="webcal://<%= Request.Url.Authority %>/ics.ashx/<%= IxbeDex.CurrentUser.User.pkId %>.ics">webcal://<%= Request.Url.Authority %>/ics.ashx/<%= IxbeDex.CurrentUser.User.pkId %>.ics</a></p>
    <% } %>
</div>
