<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlFactorPicker.ascx.cs" Inherits="ctrl_inner_ctrlFactorPicker" %>
<input type="number" step="0.01" min="0" class="factorPicker" id="<%= ClientID %>_hf" name="<%= HiddenFieldName %>" value="<%= Value %>" <%= Disabled %> />
