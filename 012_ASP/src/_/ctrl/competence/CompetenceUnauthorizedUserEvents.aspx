<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ctrl_competence_CompetenceUnauthorizedUserEvents.cs" Inherits="ctrl_competence_CompetenceUnauthorizedUserEvents" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
<asp:Repeater ID="repCompEvents" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>

<script type="text/javascript">
function CheckFutureEventsForUser(userId, competenceId, ok, fail) { PageMethods.CheckFutureEventsForUser(userId, competenceId, ok, fail); }
</script>
</form>
</body>
</html>
