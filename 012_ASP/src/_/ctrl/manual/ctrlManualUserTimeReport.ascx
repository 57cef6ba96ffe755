<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualUserTimeReport.ascx.cs" Inherits="ctrl_manual_ctrlManualUserTimeReport" %>
<div class="manual">
    <h3>Manual: Tidrapportering</h3>
</div>
