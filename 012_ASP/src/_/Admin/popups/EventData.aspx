<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EventData.aspx.cs" Inherits="Admin_popups_EventData" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">

</form>
</body>
</html>
