<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AvailableManager.aspx.cs" Inherits="Ajax_AvailableManager" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlColorPicker" Src="~/ctrl/inner/ctrlColorPicker.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlTimePicker" Src="~/ctrl/inner/ctrlTimePicker.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_templates_CtrlDialogFrame" Src="~/ctrl/templates/CtrlDialogFrame.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<uc:ctrl_templates_CtrlDialogFrame ID="CtrlDialogFrame1" runat="server" />
<uc:ctrl_inner_ctrlColorPicker ID="ctrlColorPicker1" runat="server" />
<asp:PlaceHolder ID="phAvaCheck" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phHoliday" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phTimes" runat="server"></asp:PlaceHolder>
<uc:ctrl_inner_ctrlTimePicker ID="timePickerEnd" runat="server" />
<uc:ctrl_inner_ctrlTimePicker ID="timePickerStart" runat="server" />
</form>
</body>
</html>
