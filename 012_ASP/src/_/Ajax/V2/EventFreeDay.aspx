<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_EventFreeDay.aspx.cs" Inherits="Ajax_V2_EventFreeDay" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><script src="/static/js/js.aspx"></script><title></title></head>
<body>
<form id="form1" runat="server">
<div id="divDayOff" runat="server">
    <p>Ledig dag den <%= HttpUtility.HtmlEncode(Request.QueryString["d"]) %></p>
    <p>Kommentar: <input type="text" id="tbAlias" maxlength="50" /></p>
    <p><label><input type="checkbox" id="cbOnAllSchemas" <%= onAllSchemasChecked %> /> På alla scheman</label></p>
    <input type="button" value="Spara" onclick="saveDayOff()" />
</div>
<div id="divResult"></div>
</form>
<script type="text/javascript">
    function saveDayOff() {
        PageMethod('<%= ResolveUrl("~/MethodProxy/Schema2.aspx/AddDayOff") %>', { alias: $('#tbAlias').val(), onAllSchemas: String($('#cbOnAllSchemas').prop('checked')),
            hbCurrentUserDate: '<%= HttpUtility.JavaScriptStringEncode(Request.QueryString["d"]) %>', hbCurrentUserId: '<%= HttpUtility.JavaScriptStringEncode(Request.QueryString["uid"]) %>' },
            function (d) { if (d == 'ok') parent.CloseDialog(true); else $('#divResult').text(d); });
    }
</script>
</body>
</html>
