<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_EventTemplatesDragList.aspx.cs" Inherits="Ajax_V2_EventTemplatesDragList" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Repeater ID="repEventType" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
</form>
</body>
</html>
