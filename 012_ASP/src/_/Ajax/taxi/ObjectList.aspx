<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ObjectList.aspx.cs" Inherits="Ajax_taxi_ObjectList" %>
<%@ Register TagPrefix="uc" TagName="ctrl_object_ctrlObjectSelectList" Src="~/ctrl/object/ctrlObjectSelectList.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>Fordon</title>
<link rel="stylesheet" href="/static/css/css.aspx" />
<script src="/static/js/js.aspx"></script>
</head>
<body>
<form id="form1" runat="server">
<p>Välj fordon att visa på taxischemat.</p>
<uc:ctrl_object_ctrlObjectSelectList ID="ctrlObjectSelectList1" runat="server" />
<p><button type="button" onclick="AddObjects()">Lägg till på schemat</button></p>
</form>
<script type="text/javascript">
function AddObjects() {
    var ids = $('.cbObjectToAdd:checked').map(function () { return this.value; }).get();
    PageMethod('/Ajax/taxi/BookableItemSchema.aspx/SetObjectsOnSchema', { newObjects: ids }, function () { parent.CloseDialog(true); });
}
</script>
</body>
</html>
