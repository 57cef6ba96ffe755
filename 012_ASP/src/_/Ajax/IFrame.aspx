<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="IFrame.aspx.cs" Inherits="Ajax_IFrame" %>
<%@ Register TagPrefix="uc" TagName="ctrl_templates_CtrlDialogFrame" Src="~/ctrl/templates/CtrlDialogFrame.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title>
<link rel="stylesheet" href="/static/css/css.aspx" />
<script src="/static/js/js.aspx"></script>
</head>
<body>
<form id="form1" runat="server">
<uc:ctrl_templates_CtrlDialogFrame ID="CtrlDialogFrame1" runat="server">
    <ContentTemplate>
        <div style="width:<%= frameWidth %>;height:<%= frameHeight %>"><iframe id="iFrame" runat="server" frameborder="0" style="width:100%;height:100%"></iframe></div>
    </ContentTemplate>
</uc:ctrl_templates_CtrlDialogFrame>
</form>
</body>
</html>
