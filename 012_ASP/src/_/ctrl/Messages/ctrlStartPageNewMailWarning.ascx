<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlStartPageNewMailWarning.ascx.cs" Inherits="ctrl_Messages_ctrlStartPageNewMailWarning" %>
<asp:PlaceHolder ID="phMsgExist" runat="server"></asp:PlaceHolder>
