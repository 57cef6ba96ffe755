<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_CopyEventsToStaffNeeds.aspx.cs" Inherits="Ajax_V2_CopyEventsToStaffNeeds" %>
<%@ Register TagPrefix="uc" TagName="ctrl_user_ctrlUserSelectList" Src="~/ctrl/user/ctrlUserSelectList.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<uc:ctrl_user_ctrlUserSelectList ID="ucctrlUserSelectList" runat="server" />
<asp:DropDownList ID="schemaDropDownList" runat="server"></asp:DropDownList>
</form>
</body>
</html>
