<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CtrlStaffTimerLogin.ascx.cs" Inherits="ctrl_StaffTimer_CtrlStaffTimerLogin" %>

