<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_UserJobWarningTimePicker.aspx.cs" Inherits="Ajax_UserJobWarningTimePicker" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlTimePicker" Src="~/ctrl/inner/ctrlTimePicker.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Button ID="btnAdd" runat="server" Text="OK" OnClick="btnAdd_Click" />
<uc:ctrl_inner_ctrlTimePicker ID="endTimePickerCtrl" runat="server" />
<asp:HiddenField ID="hfCurrentUserId" runat="server" />
<asp:Repeater ID="repJobWarnings" runat="server" OnItemCommand="repJobWarnings_ItemCommand">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<uc:ctrl_inner_ctrlTimePicker ID="startTimePickerCtrl" runat="server" />
</form>
</body>
</html>
