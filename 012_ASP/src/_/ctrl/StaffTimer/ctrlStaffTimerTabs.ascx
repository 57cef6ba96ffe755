<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlStaffTimerTabs.ascx.cs" Inherits="ctrl_StaffTimer_ctrlStaffTimerTabs" %>

