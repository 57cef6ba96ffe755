<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlGenerateeSKD.ascx.cs" Inherits="ctrl_salary_eSKD_ctrlGenerateeSKD" %>
<div class="eskd">
    <h3>Arbetsgivardeklaration (eSKD)</h3>
</div>
