<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="StaffTimerLogOutUser.aspx.cs" Inherits="Ajax_StaffTimerLogOutUser" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title>
<link rel="stylesheet" href="/static/css/css.aspx" />
<script src="/static/js/js.aspx"></script>
</head>
<body>
<form id="form1" runat="server">
<p>Instämplad: <%= DateIn %><br />Pass: <%= HttpUtility.HtmlEncode(GetEventData()) %></p>
<p>Utstämplad klockan<br /><input type="text" id="tbTimeOut" value="<%= TimeOut %>" size="5" /></p>
<p>Kommentar<br /><input type="text" id="tbComment" value="<%= HttpUtility.HtmlAttributeEncode(DefaultCommentOut) %>" size="50" /></p>
<a href="#" class="btn btn-primary" onclick="return LogOutUser();">Stämpla ut</a>
<a href="#" class="btn btn-default" onclick="parent.CloseDialog(); return false;">Avbryt</a>
<script type="text/javascript">
    function LogOutUser() {
        PageMethod('/Ajax/StaffTimerLogOutUser.aspx/LogOutUser', { pkId: '<%= HttpUtility.JavaScriptStringEncode(pkId) %>', timeOut: $('#tbTimeOut').val(), comment: $('#tbComment').val() }, function (ok) {
            if (ok) parent.CloseDialog(true); else alert('Utstämplingen misslyckades.');
        });
        return false;
    }
</script>
</form>
</body>
</html>
