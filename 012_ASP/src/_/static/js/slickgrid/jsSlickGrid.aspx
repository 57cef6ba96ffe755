<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="jsSlickGrid.aspx.cs" Inherits="static_js_slickgrid_jsSlickGrid" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">

</form>
</body>
</html>
