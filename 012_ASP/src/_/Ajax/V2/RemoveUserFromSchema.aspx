<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_RemoveUserFromSchema.aspx.cs" Inherits="Ajax_V2_RemoveUserFromSchema" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Ta bort från schemat</title>
<link rel="stylesheet" href="/static/css/css.aspx" />
</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
<script type="text/javascript">
function RemoveUserFromSchema(userId, startDate, ok, fail) { PageMethods.RemoveUserFromSchema(userId, startDate, ok, fail); }
</script>
<p>Personen tas bort från schemat från och med <input type="date" id="removeStartDate" value="<%= HttpUtility.HtmlAttributeEncode(Request.QueryString["start"]) %>" />.</p>
<div id="removeStatus" class="statusMsg"></div>
<button type="button" onclick="Remove()">Ta bort från schemat</button>
<button type="button" onclick="parent.CloseDialog()">Avbryt</button>
<script type="text/javascript">
    function Remove() {
        RemoveUserFromSchema('<%= HttpUtility.JavaScriptStringEncode(userId) %>', document.getElementById('removeStartDate').value, function (r) {
            document.getElementById('removeStatus').innerHTML = '<span class="' + (r.ok == 0 ? 'success' : 'error') + '">' + r.ErrMessage + '</span>';
            if (r.ok == 0) setTimeout(function () { parent.location.reload(); }, 1000);
        }, function () { document.getElementById('removeStatus').innerHTML = '<span class="error">Något gick fel.</span>'; });
    }
</script>
</form>
</body>
</html>
