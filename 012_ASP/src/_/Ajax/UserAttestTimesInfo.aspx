<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_UserAttestTimesInfo.ascx.cs" Inherits="Ajax_UserAttestTimesInfo" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
<asp:Repeater ID="repUserHours" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<script type="text/javascript">
function UpdateFlexTime(eventId, ok, fail) { PageMethods.UpdateFlexTime(eventId, ok, fail); }
function AttestTimes(eventInfo, ok, fail) { PageMethods.AttestTimes(eventInfo, ok, fail); }
</script>
</form>
</body>
</html>
