<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CtrlStaffTimerNewUser.ascx.cs" Inherits="ctrl_StaffTimer_CtrlStaffTimerNewUser" %>
<asp:TextBox ID="tbSSN" runat="server" />
