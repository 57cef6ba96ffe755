<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrl_systemsettings_ctrlModuleInfo.cs" Inherits="ctrl_systemsettings_ctrlModuleInfo" %>
<h1>Moduler</h1>
<table class="list moduleInfo">
<tr class="<%= GetModuleStatus("1") %>"><td>Stämpelklocka och personalliggare</td><td><%= GetModuleStatus("1") != "" ? "Aktiv" : "Ej aktiv" %></td></tr>
<tr class="<%= GetModuleStatus("20") %>"><td>Schemaplanering</td><td><%= GetModuleStatus("20") != "" ? "Aktiv" : "Ej aktiv" %></td></tr>
<tr class="<%= GetModuleStatus("10") %>"><td>Bemanning</td><td><%= GetModuleStatus("10") != "" ? "Aktiv" : "Ej aktiv" %></td></tr>
<tr class="<%= GetModuleStatus("19") %>"><td>Avtalsavdelning</td><td><%= GetModuleStatus("19") != "" ? "Aktiv" : "Ej aktiv" %></td></tr>
<tr class="<%= GetModuleStatus("16") %>"><td>Tidrapport</td><td><%= GetModuleStatus("16") != "" ? "Aktiv" : "Ej aktiv" %></td></tr>
<tr class="<%= GetModuleStatus("5") %>"><td>Projekt och aktiviteter</td><td><%= GetModuleStatus("5") != "" ? "Aktiv" : "Ej aktiv" %></td></tr>
<tr class="<%= GetModuleStatus("6") %>"><td>Kundregister</td><td><%= GetModuleStatus("6") != "" ? "Aktiv" : "Ej aktiv" %></td></tr>
<tr class="<%= GetModuleStatus("4") %>"><td>Dagsvy</td><td><%= GetModuleStatus("4") != "" ? "Aktiv" : "Ej aktiv" %></td></tr>
<tr class="<%= GetModuleStatus("12") %>"><td>Meddelanden</td><td><%= GetModuleStatus("12") != "" ? "Aktiv" : "Ej aktiv" %></td></tr>
<tr class="<%= GetModuleStatus("17") %>"><td>Tidbank</td><td><%= GetModuleStatus("17") != "" ? "Aktiv" : "Ej aktiv" %></td></tr>
<tr class="<%= GetModuleStatus("11") %>"><td>Ekonomi</td><td><%= GetModuleStatus("11") != "" ? "Aktiv" : "Ej aktiv" %></td></tr>
<tr class="<%= GetModuleStatus("7") %>"><td>Fakturaunderlag tidrapport</td><td><%= GetModuleStatus("7") != "" ? "Aktiv" : "Ej aktiv" %></td></tr>
<tr class="<%= GetModuleStatus("8") %>"><td>Fakturaunderlag schema</td><td><%= GetModuleStatus("8") != "" ? "Aktiv" : "Ej aktiv" %></td></tr>
<tr class="<%= GetModuleStatus("9") %>"><td>Fakturering</td><td><%= GetModuleStatus("9") != "" ? "Aktiv" : "Ej aktiv" %></td></tr>
<tr class="<%= GetModuleStatus("13") %>"><td>Visma-export</td><td><%= GetModuleStatus("13") != "" ? "Aktiv" : "Ej aktiv" %></td></tr>
<tr class="<%= GetModuleStatus("14") %>"><td>PAXml-export</td><td><%= GetModuleStatus("14") != "" ? "Aktiv" : "Ej aktiv" %></td></tr>
<tr class="<%= GetModuleStatus("15", "TaxiEnhanced") %>"><td>Taxi och bokningsbara objekt</td><td><%= GetModuleStatus("15", "TaxiEnhanced") != "" ? "Aktiv" : "Ej aktiv" %></td></tr>
</table>
