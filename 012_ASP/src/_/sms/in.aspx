<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="sms_in.aspx.cs" Inherits="sms_in" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">

</form>
</body>
</html>
