<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_AvailableManager.aspx.cs" Inherits="Ajax_V2_AvailableManager" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlTimePicker" Src="~/ctrl/inner/ctrlTimePicker.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Label ID="lblTitle" runat="server" />
<uc:ctrl_inner_ctrlTimePicker ID="timePickerStart" runat="server" />
<uc:ctrl_inner_ctrlTimePicker ID="timePickerEnd" runat="server" />
<asp:PlaceHolder ID="phTimes" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phDates" runat="server"></asp:PlaceHolder>
</form>
</body>
</html>
