<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_StaffTimerEditItem.aspx.cs" Inherits="Ajax_StaffTimerEditItem" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title>
<link rel="stylesheet" href="/static/css/css.aspx" />
<script src="/static/js/js.aspx"></script>
</head>
<body>
<form id="form1" runat="server">
<p>In<br /><input type="text" id="tbDateIn" value="<%= DateIn %>" size="16" /></p>
<p>Ut<br /><input type="text" id="tbDateOut" value="<%= DateOut %>" size="16" /></p>
<p>Kommentar<br /><input type="text" id="tbComment" size="50" /></p>
<p><label><input type="checkbox" id="cbNotValid" /> Stämplingen är ogiltig</label></p>
<a href="#" class="btn btn-primary" onclick="return ChangeDateStaffTimerEventFromId();">Spara</a>
<a href="#" class="btn btn-default" onclick="parent.CloseDialog(); return false;">Avbryt</a>
<script type="text/javascript">
    function ChangeDateStaffTimerEventFromId() {
        PageMethod('/Ajax/StaffTimerEditItem.aspx/ChangeDateStaffTimerEventFromId', { pkid: '<%= HttpUtility.JavaScriptStringEncode(pkId) %>', dateIn: $('#tbDateIn').val(), dateOut: $('#tbDateOut').val(),
            isNotValid: $('#cbNotValid').is(':checked'), coment: encodeURIComponent($('#tbComment').val()) }, function (ok) {
            if (ok) parent.CloseDialog(true); else alert('Ändringen kunde inte sparas.');
        });
        return false;
    }
</script>
</form>
</body>
</html>
