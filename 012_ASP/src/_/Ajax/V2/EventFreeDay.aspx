<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_EventFreeDay.aspx.cs" Inherits="Ajax_V2_EventFreeDay" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<div id="divDayOff" runat="server"></div>
</form>
</body>
</html>
