<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EventImg.aspx.cs" Inherits="static_gfx_event_img_EventImg" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">

</form>
</body>
</html>
