<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_EventRepeater.aspx.cs" Inherits="Ajax_V2_EventRepeater" %>
<%@ Register TagPrefix="uc" TagName="ctrl_manual_ctrlManualRepeatEvent" Src="~/ctrl/manual/ctrlManualRepeatEvent.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<uc:ctrl_manual_ctrlManualRepeatEvent ID="ucctrlManualRepeatEvent" runat="server" />
</form>
</body>
</html>
