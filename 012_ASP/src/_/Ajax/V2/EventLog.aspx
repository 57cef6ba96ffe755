<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_EventLog.aspx.cs" Inherits="Ajax_V2_EventLog" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Logg</title></head>
<body>
<form id="form1" runat="server">
<h3>Händelselogg</h3>
</form>
</body>
</html>
