<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlColorPicker.ascx.cs" Inherits="ctrl_inner_ctrlColorPicker" %>
<input type="color" class="colorPicker" id="<%= ClientID %>_hf" name="<%= HiddenFieldName %>" value="<%= InputColor %>" <%= Disabled %> />
