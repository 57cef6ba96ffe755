<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_EventMessage.aspx.cs" Inherits="Ajax_V2_EventMessage" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><script src="/static/js/js.aspx"></script><title></title></head>
<body>
<form id="form1" runat="server">
<p>Meddelande den <%= HttpUtility.HtmlEncode(StartDate) %>:</p>
<asp:TextBox ID="tbMessageSmall" runat="server" Visible="false" />
<p><asp:TextBox ID="tbMessageLarge" runat="server" TextMode="MultiLine" Rows="4" Columns="50" /></p>
<input type="button" value="Spara" onclick="saveMessage()" />
<% if (CurrentMessageId > 0) { %><input type="button" value="Ta bort" onclick="deleteMessage()" /><% } %>
<div id="divResult"></div>
</form>
<script type="text/javascript">
    var proxy = '<%= ResolveUrl("~/MethodProxy/Schema2.aspx/") %>', messageId = '<%= CurrentMessageId %>', date = '<%= HttpUtility.JavaScriptStringEncode(StartDate) %>';
    var text = $('#<%= tbMessageLarge.ClientID %>');
    if (messageId != '0') text.val($('<div/>').html('<%= HttpUtility.JavaScriptStringEncode(CurrentMessage) %>').text());
    function done(d) { if (d) parent.CloseDialog(true); else $('#divResult').text('Meddelandet kunde inte sparas.'); }
    // the day's message of the schema, new or changed
    function saveMessage() {
        if (messageId != '0') PageMethod(proxy + 'UpdateMessage', { messageId: messageId, message: text.val(), date: date, updateOption: '0' }, done);
        else PageMethod(proxy + 'CreateMessage', { message: text.val(), date: date, repeatFrequency: '0', startDate: date, endDate: date, days: [false, false, false, false, false, false, false], eventId: '', interval: '', repeatTimes: '' }, done);
    }
    function deleteMessage() { PageMethod(proxy + 'DeleteMessage', { messageId: messageId, date: date, deleteOption: '0' }, done); }
</script>
</body>
</html>
