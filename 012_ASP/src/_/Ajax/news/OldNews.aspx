<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="OldNews.aspx.cs" Inherits="Ajax_news_OldNews" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">

</form>
</body>
</html>
