<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CtrlStartPage.ascx.cs" Inherits="ctrl_CtrlStartPage" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlLogin" Src="~/ctrl/inner/ctrlLogin.ascx" %>
<p><%= HttpUtility.HtmlEncode(new TextStore("sv").Get("start.welcome")) %></p>
<uc:ctrl_inner_ctrlLogin ID="ctrlLogin1" runat="server" />
<p><a href="wizard.aspx">Registrera ditt företag</a></p>
