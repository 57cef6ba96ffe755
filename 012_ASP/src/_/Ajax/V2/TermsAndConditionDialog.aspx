<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ajax-V2-termsandconditiondialog.aspx.cs" Inherits="Ajax_V2_TermsAndConditionDialog" %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="Ixnerix.DataAccessLayer" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Villkor</title>
<meta charset="utf-8" />
<link rel="stylesheet" href="/static/css/css.aspx" />
<script src="/static/js/js.aspx"></script>
</head>
<body>
<form id="form1" runat="server">
<p>Det finns nya villkor för tjänsten som behöver accepteras:</p>
<h3><%: IxnerixEntitiesFactory.CreateIxnerixEntities().tblTermsAndCondition.OrderByDescending(t => t.id).First().name %></h3>
<input type="button" value="Acceptera" onclick="AcceptTermsAndCondition();" /> <span id="lblTerms"></span>
<script type="text/javascript">
function AcceptTermsAndCondition() {
    PageMethod('TermsAndConditionDialog.aspx/AcceptTermsAndCondition', {}, function (d) {
        $('#lblTerms').text(d.Message);
        if (d.MessageCode == 0) setTimeout(function () { parent.CloseDialog(); }, 1500);
    });
}
</script>
</form>
</body>
</html>
