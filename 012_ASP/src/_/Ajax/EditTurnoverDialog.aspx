<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_EditTurnoverDialog.aspx.cs" Inherits="Ajax_EditTurnoverDialog" %>
<%@ Register TagPrefix="uc" TagName="ctrl_reports_ctrlOverview" Src="~/ctrl/reports/ctrlOverview.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>Omsättning</title><link rel="stylesheet" href="/static/css/css.aspx" /></head>
<body>
<form id="form1" runat="server">
<uc:ctrl_reports_ctrlOverview ID="ctrlOverview" runat="server" />
<p><input type="button" value="Klar" onclick="parent.CloseDialog(true)" /></p>
</form>
</body>
</html>
