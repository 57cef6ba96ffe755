<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MethodProxy_Schema2.cs" Inherits="MethodProxy_Schema2" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />


</form>
</body>
</html>
