<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="StaffTimerLoginExtended.aspx.cs" Inherits="Ajax_StaffTimerLoginExtended" %>
<%@ Import Namespace="Ixnerix.DataAccessLayer" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title>
<link rel="stylesheet" href="/static/css/css.aspx" />
<script src="/static/js/js.aspx"></script>
</head>
<body>
<form id="form1" runat="server">
<div id="staffTimerForm" data-userid="<%= IxbeDex.CurrentUser.User == null ? "" : IxbeDex.CurrentUser.User.pkId %>" data-commentrequired="<%= CommentRequired %>">
<h3><%= Subject %></h3>
<p><%= LogInTime %></p>
<p><%= UserMessage %></p>
<asp:PlaceHolder ID="phStaffTimerEvent" runat="server" Visible="false">
    <p><img src="/<%= DrawEventImageForCurrentStaffTimerEvent() %>" alt="" /> <%= GetCommentForCurrentStaffTimerEvent() %></p>
</asp:PlaceHolder>
<asp:PlaceHolder ID="phEvents" runat="server" Visible="false">
    <p>Pass<br />
    <select id="selEvent">
        <option id="selNonScheduelledEvent" runat="server" value="-1">Ej schemalagt pass</option>
        <asp:Repeater ID="repEvents" runat="server"><ItemTemplate><%# GetLabel((tblEvent)Container.DataItem) %></ItemTemplate></asp:Repeater>
    </select></p>
</asp:PlaceHolder>
<asp:PlaceHolder ID="phSchemas" runat="server" Visible="false">
    <p>Schema<br />
    <select id="selSchema">
        <option value="-1">- Välj schema -</option>
        <asp:Repeater ID="repStation" runat="server"><ItemTemplate>
            <optgroup label="<%# HttpUtility.HtmlAttributeEncode(((tblStation)Container.DataItem).name) %>">
            <asp:Repeater runat="server" DataSource='<%# GetSchema(((tblStation)Container.DataItem).pkId) %>'><ItemTemplate>
                <option value="<%# Eval("pkId") %>" <%# CheckSafePreSelect() %>><%# HttpUtility.HtmlEncode(Eval("name")) %><%# IsActive((bool)Eval("IsEnabled")) %></option>
            </ItemTemplate></asp:Repeater>
            </optgroup>
        </ItemTemplate></asp:Repeater>
    </select></p>
</asp:PlaceHolder>
<asp:PlaceHolder ID="phSelReason" runat="server">
    <p>Anledning<br />
    <select id="selReason">
        <option value="0">- Ingen anledning -</option>
        <asp:Repeater ID="repReason" runat="server"><ItemTemplate><option value="<%# Eval("pkId") %>"><%# HttpUtility.HtmlEncode(Eval("Name")) %></option></ItemTemplate></asp:Repeater>
    </select></p>
</asp:PlaceHolder>
<div id="divCommentField" runat="server">
    <p>Kommentar<br /><textarea id="tbComment" rows="2" cols="50"></textarea></p>
    <p><%= SubjectAltTime %><br /><%= GetDateDropDown() %> <input type="text" id="tbTimeDesired" value="--:--" size="5" /></p>
</div>
<asp:PlaceHolder ID="phNotLoggedIn" runat="server">
    <p><%= SubjectAltTimeInOut %><br /><input type="text" id="tbForgotIn" size="5" /> - <input type="text" id="tbForgotOut" size="5" /></p>
    <a href="#" class="btn btn-primary" onclick="return StaffTimerStamp(true, <%= logOutString %>);">Stämpla in</a>
</asp:PlaceHolder>
<asp:PlaceHolder ID="phLoggedIn" runat="server" Visible="false">
    <a href="#" class="btn btn-primary" onclick="return StaffTimerStamp(false, <%= logOutString %>);">Stämpla ut</a>
</asp:PlaceHolder>
<asp:PlaceHolder ID="phLogOutStay" runat="server" Visible="false">
    <a href="#" class="btn btn-default" onclick="return StaffTimerStamp(false, false);">Stämpla ut och stanna inloggad</a>
</asp:PlaceHolder>
<asp:PlaceHolder ID="phAbort" runat="server"><a href="#" class="btn btn-default" onclick="parent.CloseDialog(); return false;">Avbryt</a></asp:PlaceHolder>
<asp:PlaceHolder ID="phAbortAndLogOut" runat="server"><a href="#" class="btn btn-default" onclick="return StaffTimerQuit(true);">Avbryt och logga ut</a></asp:PlaceHolder>
</div>
</form>
</body>
</html>
