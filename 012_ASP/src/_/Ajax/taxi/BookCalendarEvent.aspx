<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="BookCalendarEvent.ascx.cs" Inherits="Ajax_taxi_BookCalendarEvent" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>
