<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_ctrlSchemaType3templates.aspx.cs" Inherits="Ajax_V2_ctrlSchemaType3templates" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Mallar</title></head>
<body>
<form id="form1" runat="server">
<div class="schemaTemplates"></div>
</form>
</body>
</html>
