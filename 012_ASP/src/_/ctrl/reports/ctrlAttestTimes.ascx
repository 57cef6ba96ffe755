<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlAttestTimes.ascx.cs" Inherits="ctrl_reports_ctrlAttestTimes" %>
<asp:HiddenField ID="hfStationAttest" runat="server" />
<asp:HiddenField ID="hfUserAttest" runat="server" />
<asp:PlaceHolder ID="phAttestTimes" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phEmptyList" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phNoAccessAttestTimes" runat="server"></asp:PlaceHolder>
<asp:RadioButton ID="rbOrderByPersGroup" runat="server" />
<asp:RadioButton ID="rbOrderBySchema" runat="server" />
<asp:RadioButton ID="rbOrderByStation" runat="server" />
<asp:RadioButton ID="rbShowAttested" runat="server" />
<asp:Repeater ID="repEmployeeGroup" runat="server">
    <ItemTemplate><label><input type="checkbox" name="cbEmployeeGroup" value="<%# Eval("pkId") %>" /><%# HttpUtility.HtmlEncode(Eval("name")) %></label></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repFilterGroups" runat="server">
    <HeaderTemplate><select id="selFilterGroup"></HeaderTemplate><ItemTemplate><option value="<%# Eval("pkId") %>"><%# HttpUtility.HtmlEncode(Eval("name")) %></option></ItemTemplate><FooterTemplate></select></FooterTemplate>
</asp:Repeater>
<asp:Repeater ID="repGroups" runat="server">
    <ItemTemplate><div class="group"><%# GetTitle((string)Eval("pkId"), (string)Eval("name")) %><asp:Repeater ID="repUsersInGroup" runat="server" DataSource='<%# GetUserList((string)Eval("pkId")) %>'><ItemTemplate><div class="user" data-uid="<%# Eval("pkId") %>"><%# HttpUtility.HtmlEncode(Eval("FirstName") + " " + Eval("LastName")) %></div></ItemTemplate></asp:Repeater></div></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repStationGroup" runat="server">
    <ItemTemplate><label><input type="checkbox" name="cbStation" value="<%# Eval("pkId") %>" /><%# HttpUtility.HtmlEncode(Eval("name")) %></label></ItemTemplate>
</asp:Repeater>
<asp:TextBox ID="tbDateEnd" runat="server" />
<asp:TextBox ID="tbDateStart" runat="server" />
