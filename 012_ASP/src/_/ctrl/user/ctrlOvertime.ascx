<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlOvertime.ascx.cs" Inherits="ctrl_user_ctrlOvertime" %>
<asp:Label ID="lblOvertime" runat="server" />
<asp:PlaceHolder ID="usingOvertime" runat="server"></asp:PlaceHolder>
