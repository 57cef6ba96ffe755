<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ajax_userStatistics.aspx.cs" Inherits="ajax_userStatistics" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Statistik</title></head>
<body>
<form id="form1" runat="server">
<h3>Statistik</h3>
</form>
</body>
</html>
