<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrl_inner_ctrlExportDespiteAbsencePicker.ascx.cs" Inherits="ctrl_inner_ctrlExportDespiteAbsencePicker" %>

