<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CtrlStaffTimerLoginWarning.ascx.cs" Inherits="ctrl_StaffTimer_CtrlStaffTimerLoginWarning" %>
<asp:Label ID="lblWarning" runat="server" />
