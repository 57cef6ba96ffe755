<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax-V2-UserList.aspx.cs" Inherits="Ajax_V2_UserList" %>
<%@ Register TagPrefix="uc" TagName="ctrl_user_ctrlUserComboBox" Src="~/ctrl/user/ctrlUserComboBox.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_user_ctrlUserSelectList" Src="~/ctrl/user/ctrlUserSelectList.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<uc:ctrl_user_ctrlUserComboBox ID="CtrlUserComboBox1" runat="server" />
<uc:ctrl_user_ctrlUserSelectList ID="ctrlUserList1" runat="server" />
</form>
</body>
</html>
