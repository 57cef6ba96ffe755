<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrl_systemsettings_ctrlModuleInfo.cs" Inherits="ctrl_systemsettings_ctrlModuleInfo" %>

