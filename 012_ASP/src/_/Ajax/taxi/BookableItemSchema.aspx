<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="BookableItemSchema.aspx.cs" Inherits="Ajax_taxi_BookableItemSchema" %>
<%@ Register TagPrefix="uc" TagName="ctrl_taxi_ctrlSchemaTaxi" Src="~/ctrl/taxi/ctrlSchemaTaxi.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
<uc:ctrl_taxi_ctrlSchemaTaxi ID="ctrlBookableItemSchema1" runat="server" />
<script type="text/javascript">
function SetObjectsOnSchema(newObjects, ok, fail) { PageMethods.SetObjectsOnSchema(newObjects, ok, fail); }
</script>
</form>
</body>
</html>
