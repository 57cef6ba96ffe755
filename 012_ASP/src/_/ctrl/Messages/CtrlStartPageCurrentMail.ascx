<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlStartPageCurrentMail.ascx.cs" Inherits="ctrl_Messages_CtrlStartPageCurrentMail" %>
<div id="divMsgDisabled" runat="server" class="startMail">Meddelanden ingår inte i ert abonnemang.</div>
<div id="divMsgEnabled" runat="server" visible="false" class="startMail"><a href="meddelanden.aspx">Meddelanden</a> <%= NewMessages %> <%= NewMail %></div>
