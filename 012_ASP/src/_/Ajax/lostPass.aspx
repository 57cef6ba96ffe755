<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_lostPass.aspx.cs" Inherits="Ajax_lostPass" %>
<%@ Register TagPrefix="uc" TagName="ctrl_support_ctrlLostPassDialog" Src="~/ctrl/support/ctrlLostPassDialog.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Glömt lösenord</title>
<meta charset="utf-8" />
<link rel="stylesheet" href="/static/css/css.aspx" />
<script src="/static/js/js.aspx"></script>
</head>
<body>
<form id="form1" runat="server">
<uc:ctrl_support_ctrlLostPassDialog ID="ctrlLostPassDialog1" runat="server" />
</form>
</body>
</html>
