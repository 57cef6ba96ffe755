<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_SingleUserList.aspx.cs" Inherits="Ajax_SingleUserList" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:PlaceHolder ID="phAdd" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phCopy" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phSwap" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phSwapAllUpcomingForSchema" runat="server"></asp:PlaceHolder>
</form>
</body>
</html>
