<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EventClassComponent.ascx.cs" Inherits="ctrl_Components_EventClassComponent" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">

</form>
</body>
</html>
