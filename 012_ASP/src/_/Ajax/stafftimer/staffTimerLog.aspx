<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="staffTimerLog.aspx.cs" Inherits="Ajax_stafftimer_staffTimerLog" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:PlaceHolder ID="phNoEventsLoaded" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phStaffTimerList" runat="server"></asp:PlaceHolder>
<asp:Repeater ID="repLogg" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>

</form>
</body>
</html>
