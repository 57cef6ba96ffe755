<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_DeleteAllEvents.aspx.cs" Inherits="Ajax_V2_DeleteAllEvents" %>
<%@ Register TagPrefix="uc" TagName="ctrl_schema_ctrlEventSelectList" Src="~/ctrl/schema/ctrlEventSelectList.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_user_ctrlUserSelectList" Src="~/ctrl/user/ctrlUserSelectList.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Ta bort pass</title>
<script type="text/javascript" src="/static/js/js.aspx"></script>
<link rel="stylesheet" href="/static/css/css.aspx" />
</head>
<body>
<form id="form1" runat="server">
<% if (SingleUserId == "") { %><uc:ctrl_user_ctrlUserSelectList ID="ucctrlUserSelectList" runat="server" /><% } %>
<p>Ta bort pass från <input type="date" id="periodStart" value="<%= HttpUtility.HtmlAttributeEncode(Request.QueryString["start"]) %>" /> till <input type="date" id="periodEnd" /></p>
<p>Pass av mallarna:</p>
<uc:ctrl_schema_ctrlEventSelectList ID="ucctrlEventSelectList" runat="server" />
<p><label><input type="checkbox" id="cbCustomEvents" checked="checked" /> Pass utan mall (egna tider)</label></p>
<div id="deleteStatus" class="statusMsg"></div>
<button type="button" onclick="DeleteSelected()">Ta bort</button>
<button type="button" onclick="parent.CloseDialog()">Avbryt</button>
<script type="text/javascript">
    function addDays(iso, days) { var p = iso.split('-'), d = new Date(Date.UTC(p[0], p[1] - 1, p[2])); d.setUTCDate(d.getUTCDate() + days); return d.toISOString().substr(0, 10); }
    if ($('#periodStart').val()) $('#periodEnd').val(addDays($('#periodStart').val(), 6));

    function DeleteSelected() {
        var users = '<%= SingleUserId %>' ? ['<%= SingleUserId %>'] : $('[id$=hfctrlUserSelectUserIds]').val().split(',');
        var eventIds = $('.eventSelect:checked').map(function () { return this.value; }).get();
        PageMethod('/MethodProxy/Schema2.aspx/DeleteAllSelectedEvents', { periodStart: $('#periodStart').val(), periodEnd: $('#periodEnd').val(), userIds: users,
            eventIds: eventIds, customEvents: String($('#cbCustomEvents').is(':checked')) }, function (r) {
            if (r) parent.CloseDialog(true);
            else $('#deleteStatus').html('<span class="error">Inga pass togs bort.</span>');
        });
    }
</script>
</form>
</body>
</html>
