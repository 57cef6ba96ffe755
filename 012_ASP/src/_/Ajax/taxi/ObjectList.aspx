<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ObjectList.aspx.cs" Inherits="Ajax_taxi_ObjectList" %>
<%@ Register TagPrefix="uc" TagName="ctrl_object_ctrlObjectSelectList" Src="~/ctrl/object/ctrlObjectSelectList.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<uc:ctrl_object_ctrlObjectSelectList ID="ctrlObjectSelectList1" runat="server" />

</form>
</body>
</html>
