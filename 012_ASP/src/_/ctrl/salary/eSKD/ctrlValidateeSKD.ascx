<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlValidateeSKD.ascx.cs" Inherits="ctrl_salary_eSKD_ctrlValidateeSKD" %>

