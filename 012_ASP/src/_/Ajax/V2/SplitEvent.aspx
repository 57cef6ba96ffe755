<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_SplitEvent.aspx.cs" Inherits="Ajax_V2_SplitEvent" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlTimePicker" Src="~/ctrl/inner/ctrlTimePicker.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<uc:ctrl_inner_ctrlTimePicker ID="tpEventEndTime" runat="server" />
<uc:ctrl_inner_ctrlTimePicker ID="tpEventStartTime" runat="server" />
<uc:ctrl_inner_ctrlTimePicker ID="tpFirstEventEndTime" runat="server" />
<uc:ctrl_inner_ctrlTimePicker ID="tpSecondEventStartTime" runat="server" />
</form>
</body>
</html>
