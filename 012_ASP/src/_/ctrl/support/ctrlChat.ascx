<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlChat.ascx.cs" Inherits="ctrl_support_ctrlChat" %>
