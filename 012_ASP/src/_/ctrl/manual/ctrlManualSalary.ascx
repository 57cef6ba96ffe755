<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualSalary.ascx.cs" Inherits="ctrl_manual_ctrlManualSalary" %>
<div class="manual">
    <h3>Manual: Löneunderlag</h3>
</div>
