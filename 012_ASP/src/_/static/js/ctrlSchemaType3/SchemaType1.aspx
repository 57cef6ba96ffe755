<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SchemaType1.js.aspx.cs" Inherits="static_js_ctrlSchemaType3_SchemaType1" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">

</form>
</body>
</html>
