<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlSendMsg.ascx.cs" Inherits="ctrl_Messages_CtrlSendMsg" %>
<%@ Register TagPrefix="uc" TagName="ctrl_user_ctrlUserComboBox" Src="~/ctrl/user/ctrlUserComboBox.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_user_ctrlUserSelectList" Src="~/ctrl/user/ctrlUserSelectList.ascx" %>
<uc:ctrl_user_ctrlUserComboBox ID="CtrlUserComboBox1" runat="server" />
<uc:ctrl_user_ctrlUserSelectList ID="ctrlUserList1" runat="server" />
<div id="divRecipents" runat="server"></div>
<div id="divSendAsAjax" runat="server"></div>
<div id="divSendRegular" runat="server"></div>
