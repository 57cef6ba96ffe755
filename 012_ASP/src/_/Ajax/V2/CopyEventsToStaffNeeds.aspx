<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_CopyEventsToStaffNeeds.aspx.cs" Inherits="Ajax_V2_CopyEventsToStaffNeeds" %>
<%@ Register TagPrefix="uc" TagName="ctrl_user_ctrlUserSelectList" Src="~/ctrl/user/ctrlUserSelectList.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><script src="/static/js/js.aspx"></script><title></title></head>
<body>
<form id="form1" runat="server">
<p>Kopiera passen för perioden <input type="date" id="tbPeriodStart" /> till <input type="date" id="tbPeriodEnd" /></p>
<p>för:</p>
<uc:ctrl_user_ctrlUserSelectList ID="ucctrlUserSelectList" runat="server" />
<p>till schemat <asp:DropDownList ID="schemaDropDownList" runat="server"></asp:DropDownList></p>
<p><label><input type="radio" name="rbNeeds" value="Static" checked="checked" /> som behovsschema (en mallvecka)</label><br />
   <label><input type="radio" name="rbNeeds" value="Dynamic" /> som behov från och med</label> <input type="date" id="tbDynamicStart" /></p>
<input type="button" value="Kopiera" onclick="copyEvents()" />
<div id="divResult"></div>
</form>
<script type="text/javascript">
    // the chosen users' shifts of the period copied to the chosen schema's needs
    function copyEvents() {
        var userIds = $('[id$=hfctrlUserSelectUserIds]').val().split(',').filter(function (id) { return id; });
        if (!userIds.length) { $('#divResult').text('Välj personal.'); return; }
        PageMethod('<%= ResolveUrl("~/MethodProxy/Schema2.aspx/CopyEventsToStaffNeeds") %>', { periodStart: $('#tbPeriodStart').val(), periodEnd: $('#tbPeriodEnd').val(), userIds: userIds,
            needs: $('[name=rbNeeds]:checked').val(), dynamicStartAddDate: $('#tbDynamicStart').val(), schemaId: $('#<%= schemaDropDownList.ClientID %>').val() },
            function (d) { if (d) parent.CloseDialog(true); else $('#divResult').text('Passen kunde inte kopieras.'); });
    }
</script>
</body>
</html>
