<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="inner_EventClass.aspx.cs" Inherits="Ajax_V2_EventClass" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:DropDownList ID="ddlEventClassTypeExtraRow1" runat="server" />
<asp:DropDownList ID="ddlEventClassTypeExtraRow2" runat="server" />
<asp:DropDownList ID="ddlEventClassTypeExtraRow3" runat="server" />
<asp:HiddenField ID="hfEventId" runat="server" />
<asp:Repeater ID="repEventClass" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>

</form>
</body>
</html>
