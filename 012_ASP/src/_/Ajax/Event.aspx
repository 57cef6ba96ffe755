<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Event.aspx.cs" Inherits="Ajax_Event" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlColorPicker" Src="~/ctrl/inner/ctrlColorPicker.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlTimePicker" Src="~/ctrl/inner/ctrlTimePicker.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_templates_CtrlDialogFrame" Src="~/ctrl/templates/CtrlDialogFrame.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<uc:ctrl_inner_ctrlColorPicker ID="ctrlColorPicker1" runat="server" />
<asp:PlaceHolder ID="phOptionRemove" runat="server"></asp:PlaceHolder>
<uc:ctrl_inner_ctrlTimePicker ID="timePickerEnd" runat="server" />
<uc:ctrl_inner_ctrlTimePicker ID="timePickerStart" runat="server" />
<uc:ctrl_inner_ctrlTimePicker ID="tpBrakeStartTime" runat="server" />
<uc:ctrl_templates_CtrlDialogFrame ID="CtrlDialogFrame1" runat="server" />
<asp:PlaceHolder ID="phAccountable" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phSaveButton" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phSaveOnAllSchema" runat="server"></asp:PlaceHolder>

</form>
</body>
</html>
