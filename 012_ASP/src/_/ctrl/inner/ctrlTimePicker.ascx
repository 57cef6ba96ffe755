<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlTimePicker.ascx.cs" Inherits="ctrl_inner_ctrlTimePicker" %>
<span class="timePicker" id="<%= ClientID %>">
    <select id="<%= ClientID %>_h" <%= Disabled %> onchange="timePickerSet('<%= ClientID %>')">
        <% foreach (var h in Hours) { %><option value="<%= h %>" <%= Selected(h, Hour) %>><%= h %></option><% } %>
    </select>:<select id="<%= ClientID %>_m" <%= Disabled %> onchange="timePickerSet('<%= ClientID %>')">
        <% foreach (var m in Minutes) { %><option value="<%= m %>" <%= Selected(m, Minute) %>><%= m %></option><% } %>
    </select>
    <input type="hidden" id="<%= ClientID %>_hf" name="<%= HiddenFieldName %>" value="<%= Value %>" />
</span>
<script type="text/javascript">
    function timePickerSet(id) {
        document.getElementById(id + '_hf').value = document.getElementById(id + '_h').value + ':' + document.getElementById(id + '_m').value;
    }
</script>
