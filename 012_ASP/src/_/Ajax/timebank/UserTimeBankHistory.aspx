<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UserTimeBankHistory.ajax.aspx.cs" Inherits="Ajax_timebank_UserTimeBankHistory" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Repeater ID="repTimeBankSummary" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>

</form>
</body>
</html>
