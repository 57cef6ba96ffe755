<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_EventAbsenceOnEmpty.aspx.cs" Inherits="Ajax_V2_EventAbsenceOnEmpty" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlTimePicker" Src="~/ctrl/inner/ctrlTimePicker.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Repeater ID="repAbsenceTypes" runat="server">
    <HeaderTemplate><select id="selAbsenceType" name="selAbsenceType"><%# GetFirstOption() %></HeaderTemplate><ItemTemplate><option value="<%# Eval("pkId") %>"><%# HttpUtility.HtmlEncode(Eval("absenceName")) %></option></ItemTemplate><FooterTemplate></select></FooterTemplate>
</asp:Repeater>
<uc:ctrl_inner_ctrlTimePicker ID="tpAbsenceStartTime" runat="server" />
<uc:ctrl_inner_ctrlTimePicker ID="tpAbsenceEndTime" runat="server" />
<div id="divAbsence" runat="server"></div>
</form>
</body>
</html>
