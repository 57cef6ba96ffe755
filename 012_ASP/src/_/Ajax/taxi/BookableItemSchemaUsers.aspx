<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="BookableItemSchemaUsers.aspx.cs" Inherits="Ajax_taxi_BookableItemSchemaUsers" %>
<%@ Register TagPrefix="uc" TagName="ctrl_taxi_ctrlSchemaTaxiUsers" Src="~/ctrl/taxi/ctrlSchemaTaxiUsers.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>Förare</title>
<link rel="stylesheet" href="/static/css/css.aspx" />
<script src="/static/js/js.aspx"></script>
</head>
<body>
<form id="form1" runat="server">
<uc:ctrl_taxi_ctrlSchemaTaxiUsers ID="ctrlTaxiUsersSchema1" runat="server" />
</form>
</body>
</html>
