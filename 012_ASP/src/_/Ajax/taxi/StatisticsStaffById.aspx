<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="StatisticsStaffById.aspx.cs" Inherits="Ajax_taxi_StatisticsStaffById" %>
<%@ Register TagPrefix="uc" TagName="ctrl_user_ctrlUserSchema" Src="~/ctrl/user/ctrlUserSchema.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>Statistik: pass</title><link rel="stylesheet" href="/static/css/css.aspx" /></head>
<body>
<form id="form1" runat="server">
<uc:ctrl_user_ctrlUserSchema ID="CtrlUserSchema1" runat="server" />

</form>
</body>
</html>
