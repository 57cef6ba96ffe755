<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ctrlSchemaType2.aspx.cs" Inherits="MethodProxy_ctrlSchemaType2" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />


<script type="text/javascript">
function GetEventsFromDate(startdate, days, newUsers, ok, fail) { PageMethods.GetEventsFromDate(startdate, days, newUsers, ok, fail); }
</script>
</form>
</body>
</html>
