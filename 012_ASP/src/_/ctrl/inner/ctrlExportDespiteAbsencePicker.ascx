<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrl_inner_ctrlExportDespiteAbsencePicker.ascx.cs" Inherits="ctrl_inner_ctrlExportDespiteAbsencePicker" %>

<input type="checkbox" <%= IsChecked %> <%= Disabled %> onclick="this.nextSibling.value = this.checked;" /><input type="hidden" name="<%= ID %>_hf<%= NameAppend %>" value="<%= CheckedBool.ToString().ToLower() %>" />
