<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ctrlSchemaBuilder.aspx.cs" Inherits="MethodProxy_ctrlSchemaBuilder" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />


<script type="text/javascript">
function SetSelectedStartDateForRepeater(date, ok, fail) { PageMethods.SetSelectedStartDateForRepeater(date, ok, fail); }
function SetSelectedEndDateForRepeater(date, ok, fail) { PageMethods.SetSelectedEndDateForRepeater(date, ok, fail); }
</script>
</form>
</body>
</html>
