<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlStartPageCurrentMail.ascx.cs" Inherits="ctrl_Messages_CtrlStartPageCurrentMail" %>
<div id="divMsgDisabled" runat="server"></div>
<div id="divMsgEnabled" runat="server"></div>
