<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_tidrapport_userStats.aspx.cs" Inherits="Ajax_tidrapport_userStats" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
<script type="text/javascript">
function GetProjectsAndTimeByUserId(userid, date, ok, fail) { PageMethods.GetProjectsAndTimeByUserId(userid, date, ok, fail); }
function GetProjectsbyCustomerId(customerid, date, ok, fail) { PageMethods.GetProjectsbyCustomerId(customerid, date, ok, fail); }
</script>
</form>
</body>
</html>
