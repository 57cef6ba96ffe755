<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Dictionary.aspx.cs" Inherits="MethodProxy_Dictionary" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />


<script type="text/javascript">
function GetLabel(keyName, ok, fail) { PageMethods.GetLabel(keyName, ok, fail); }
</script>
</form>
</body>
</html>
