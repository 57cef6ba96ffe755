<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CtrlLogReader.ascx.cs" Inherits="ctrl_Log_CtrlLogReader" %>
<asp:Repeater ID="repLog" runat="server">
    <HeaderTemplate><table class="list"></HeaderTemplate><ItemTemplate><tr><td><%# Eval("pkId") %></td><td><%# FixSpace((string)Eval("Subject")) %></td><td><%# FixSpace((string)Eval("Body")) %></td></tr></ItemTemplate><FooterTemplate></table></FooterTemplate>
</asp:Repeater>
