<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlUserGroups.ascx.cs" Inherits="ctrl_inner_ctrlUserGroups" %>
<asp:DropDownList ID="ddlUserGroups" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlUserGroups_SelectedIndexChanged" />
