<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlGenerateeSKD.ascx.cs" Inherits="ctrl_salary_eSKD_ctrlGenerateeSKD" %>
