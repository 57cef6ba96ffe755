<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_Absence.aspx.cs" Inherits="Ajax_Absence" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlTimePicker" Src="~/ctrl/inner/ctrlTimePicker.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_templates_CtrlDialogFrame" Src="~/ctrl/templates/CtrlDialogFrame.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<uc:ctrl_templates_CtrlDialogFrame ID="CtrlDialogFrame" runat="server">
<ContentTemplate>
<asp:Repeater ID="repAbsenceTypes" runat="server">
    <HeaderTemplate><select id="selAbsenceType" name="selAbsenceType"><%# GetFirstOption() %></HeaderTemplate><ItemTemplate><option value="<%# Eval("pkId") %>"><%# HttpUtility.HtmlEncode(Eval("absenceName")) %></option></ItemTemplate><FooterTemplate></select></FooterTemplate>
</asp:Repeater>
<uc:ctrl_inner_ctrlTimePicker ID="tpAbsenceStartTime" runat="server" />
</ContentTemplate>
</uc:ctrl_templates_CtrlDialogFrame>
</form>
</body>
</html>
