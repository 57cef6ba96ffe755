<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_Absence.aspx.cs" Inherits="Ajax_Absence" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlTimePicker" Src="~/ctrl/inner/ctrlTimePicker.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_templates_CtrlDialogFrame" Src="~/ctrl/templates/CtrlDialogFrame.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<uc:ctrl_templates_CtrlDialogFrame ID="CtrlDialogFrame" runat="server" />
<asp:Repeater ID="repAbsenceTypes" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<uc:ctrl_inner_ctrlTimePicker ID="tpAbsenceStartTime" runat="server" />
</form>
</body>
</html>
