<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_MoveEventToSchema.aspx.cs" Inherits="Ajax_V2_MoveEventToSchema" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:DropDownList ID="schemaDropDownList" runat="server"></asp:DropDownList>
</form>
</body>
</html>
