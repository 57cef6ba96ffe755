<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlTaxiStartPageUser.ascx.cs" Inherits="ctrl_CtrlTaxiStartPageUser" %>

