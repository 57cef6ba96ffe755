<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlCardReader.ascx.cs" Inherits="ctrl_ctrlCardReader" %>
