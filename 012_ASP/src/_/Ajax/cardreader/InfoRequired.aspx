<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_cardreader_InfoRequired.aspx.cs" Inherits="Ajax_cardreader_InfoRequired" %>
<%@ Import Namespace="Ixnerix.DataAccessLayer" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title>
<link rel="stylesheet" href="/static/css/css.aspx" />
<script src="/static/js/js.aspx"></script>
</head>
<body>
<form id="form1" runat="server">
<div id="staffTimerForm" data-userid="<%= IxbeDex.CurrentUser.User == null ? "" : IxbeDex.CurrentUser.User.pkId %>">
<h3><%= LogInOrOutIndicator %></h3>
<p><%= UserMessage %></p>
<asp:PlaceHolder ID="phEvents" runat="server" Visible="false">
    <h4>Pass</h4>
    <asp:PlaceHolder ID="selNonScheduelledEvent" runat="server"><input type="radio" name="selEvent" id="selEventNone" value="-1" onchange="checkIfEmptyEvent(this)" /><label for="selEventNone">Ej schemalagt pass</label><br /></asp:PlaceHolder>
    <asp:Repeater ID="repEvents" runat="server"><ItemTemplate><%# GetLable((tblEvent)Container.DataItem) %><br /></ItemTemplate></asp:Repeater>
</asp:PlaceHolder>
<asp:PlaceHolder ID="phSchemas" runat="server" Visible="false">
    <h4>Schema</h4>
    <asp:Repeater ID="repStation" runat="server"><ItemTemplate>
        <p><%# HttpUtility.HtmlEncode(Eval("name")) %><br />
        <asp:Repeater ID="repSchemas" runat="server" DataSource='<%# GetSchema((string)Eval("pkId")) %>'><ItemTemplate>
            <input type="radio" name="selSchema" id="schema_<%# Eval("pkId") %>" value="<%# Eval("pkId") %>" <%# CheckSafePreSelect((string)Eval("pkId")) %> /><label for="schema_<%# Eval("pkId") %>"><%# HttpUtility.HtmlEncode(Eval("name")) %></label><br />
        </ItemTemplate></asp:Repeater></p>
    </ItemTemplate></asp:Repeater>
</asp:PlaceHolder>
<asp:PlaceHolder ID="phSelReason" runat="server">
    <h4>Anledning</h4>
    <asp:Repeater ID="repReason" runat="server"><ItemTemplate>
        <input type="radio" name="selReason" id="reason_<%# Eval("pkId") %>" value="<%# Eval("pkId") %>" <%# GuessReason((int)Eval("pkId")) %> /><label for="reason_<%# Eval("pkId") %>"><%# HttpUtility.HtmlEncode(Eval("Name")) %></label><br />
    </ItemTemplate></asp:Repeater>
</asp:PlaceHolder>
<div id="divCommentField" runat="server">
    <p>Kommentar<br /><textarea id="tbComment" rows="2" cols="50"></textarea></p>
    <p>Om tiden var en annan, när?<br /><%# GetDateDropDown() %> <input type="text" id="tbTimeDesired" value="--:--" size="5" /></p>
    <a href="#" class="btn btn-primary" onclick="return StaffTimerStamp(<%= BoolLoggedIn ? "false" : "true" %>, false);"><%= LogInOrOutIndicator %></a>
</div>
</div>
</form>
</body>
</html>
