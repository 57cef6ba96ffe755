<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="XMLexport2.aspx.cs" Inherits="Export_XMLexport2" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />


<script type="text/javascript">
function GetEmployeesWithEmployeeNumber(from, to, uid, ok, fail) { PageMethods.GetEmployeesWithEmployeeNumber(from, to, uid, ok, fail); }
</script>
</form>
</body>
</html>
