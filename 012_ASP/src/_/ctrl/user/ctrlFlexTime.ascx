<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlUserFlexTime.ascx.cs" Inherits="ctrl_user_ctrlFlexTime" %>
<asp:Label ID="lblFlexTime" runat="server" />
<div id="usingFlexTime" runat="server"></div>
