<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlSalary.ascx.cs" Inherits="ctrl_reports_ctrlSalary" %>
<asp:DropDownList ID="ddlOrderBy" runat="server" OnSelectedIndexChanged="ddlOrderBy_SelectedIndexChanged" AutoPostBack="true" />
<asp:PlaceHolder ID="phNewDataWarning" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phPaXmlBtn" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phVismaBtn" runat="server"></asp:PlaceHolder>
<asp:Repeater ID="repGroups" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:TextBox ID="tbDateEnd" runat="server" />
<asp:TextBox ID="tbDateStart" runat="server" />
<asp:Button ID="btnGetExcel" runat="server" Text="btnGetExcel" OnClick="btnGetExcel_Click" />
