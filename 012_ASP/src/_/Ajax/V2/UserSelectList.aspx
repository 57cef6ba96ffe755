<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_UserSelectList.aspx.cs" Inherits="Ajax_V2_UserSelectList" %>
<%@ Register TagPrefix="uc" TagName="ctrl_user_ctrlUserComboBox" Src="~/ctrl/user/ctrlUserComboBox.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<uc:ctrl_user_ctrlUserComboBox ID="CtrlUserComboBox1" runat="server" />
</form>
</body>
</html>
