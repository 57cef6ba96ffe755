<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="BookableItemSchema.aspx.cs" Inherits="Ajax_taxi_BookableItemSchema" %>
<%@ Register TagPrefix="uc" TagName="ctrl_taxi_ctrlSchemaTaxi" Src="~/ctrl/taxi/ctrlSchemaTaxi.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>Taxischema</title></head>
<body>
<form id="form1" runat="server">
<uc:ctrl_taxi_ctrlSchemaTaxi ID="ctrlBookableItemSchema1" runat="server" />
</form>
</body>
</html>
