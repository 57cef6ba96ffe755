<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DriverInfo.aspx.cs" Inherits="Ajax_taxi_DriverInfo" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">

</form>
</body>
</html>
