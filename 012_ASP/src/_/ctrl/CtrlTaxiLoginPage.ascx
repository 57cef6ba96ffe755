<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlTaxiLoginPage.ascx.cs" Inherits="ctrl_CtrlTaxiLoginPage" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlLogin" Src="~/ctrl/inner/ctrlLogin.ascx" %>
<%-- signed in, the visitor goes on to the taxi schema (or, as a driver, to Min tid) --%>
<h2>Taxi</h2>
<uc:ctrl_inner_ctrlLogin ID="ctrlLogin1" runat="server" />
