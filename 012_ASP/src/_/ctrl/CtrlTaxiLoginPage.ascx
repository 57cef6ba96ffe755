<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlTaxiLoginPage.ascx.cs" Inherits="ctrl_CtrlTaxiLoginPage" %>

