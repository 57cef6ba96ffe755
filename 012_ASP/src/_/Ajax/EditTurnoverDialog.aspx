<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_EditTurnoverDialog.aspx.cs" Inherits="Ajax_EditTurnoverDialog" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Omsättning</title></head>
<body>
<form id="form1" runat="server">
<h3>Omsättning</h3>
</form>
</body>
</html>
