<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Statistics_other.aspx.cs" Inherits="Ajax_taxi_StatisticsOther" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">

</form>
</body>
</html>
