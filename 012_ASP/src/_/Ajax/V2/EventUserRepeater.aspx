<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_EventUserRepeater.aspx.cs" Inherits="Ajax_V2_EventUserRepeater" %>
<%@ Register TagPrefix="uc" TagName="ctrl_manual_ctrlManualRepeatUser" Src="~/ctrl/manual/ctrlManualRepeatUser.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_user_ctrlUserSelectList" Src="~/ctrl/user/ctrlUserSelectList.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<uc:ctrl_user_ctrlUserSelectList ID="ucctrlUserSelectList" runat="server" />
<uc:ctrl_manual_ctrlManualRepeatUser ID="ucctrlManualRepeatUser" runat="server" />
</form>
</body>
</html>
