<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="staffTimerTabs.aspx.cs" Inherits="Ajax_stafftimer_staffTimerTabs" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:PlaceHolder ID="phDatepickers" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phNoEventsLoaded" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phNotSignedInList" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phPrint" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phStaffTimerList" runat="server"></asp:PlaceHolder>
<asp:Repeater ID="repNotSignedIn" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repPresentStaff" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>

</form>
</body>
</html>
