<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlStartPageCurrentEvents.ascx.cs" Inherits="ctrl_schema_ctrlStartPageCurrentEvents" %>

