<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="editEvent.aspx.cs" Inherits="Ajax_taxi_editEvent" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">

</form>
</body>
</html>
