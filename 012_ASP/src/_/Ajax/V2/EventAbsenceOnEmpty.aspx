<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_EventAbsenceOnEmpty.aspx.cs" Inherits="Ajax_V2_EventAbsenceOnEmpty" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlTimePicker" Src="~/ctrl/inner/ctrlTimePicker.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Repeater ID="repAbsenceTypes" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<uc:ctrl_inner_ctrlTimePicker ID="tpAbsenceStartTime" runat="server" />
<uc:ctrl_inner_ctrlTimePicker ID="tpAbsenceEndTime" runat="server" />
<div id="divAbsence" runat="server"></div>
</form>
</body>
</html>
