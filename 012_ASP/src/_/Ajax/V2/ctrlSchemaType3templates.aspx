<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_ctrlSchemaType3templates.aspx.cs" Inherits="Ajax_V2_ctrlSchemaType3templates" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Mallar</title>
<script type="text/javascript" src="/static/js/js.aspx"></script>
<link rel="stylesheet" href="/static/css/css.aspx" />
</head>
<body>
<form id="form1" runat="server">
<p id="templatesDays"></p>
<div class="schemaTemplates">Hämtar passmallarna...</div>
<div id="templatesStatus"></div>
<p>
    <a href="CreateEventType.aspx">Nytt pass med egna tider</a> |
    <a href="NewActionDialog.aspx">Tillbaka</a> |
    <a href="javascript:parent.CloseDialog()">Avbryt</a>
</p>
<script type="text/javascript">
    // The templates of the schema (EventTemplates.aspx); "Lägg till" puts the template on every day marked in the schedule.
    var rows = parent.schemaSelection ? parent.schemaSelection() : [];
    $('#templatesDays').text(rows.length ? 'Lägg till ett pass på ' + rows.length + ' markerade dagar:' : 'Inga dagar är markerade i schemat.');
    $('.schemaTemplates').load('EventTemplates.aspx .eventTemplate', function () {
        $('.schemaTemplates .btnAddTemplate').click(function () { AddTemplate($(this).attr('data-id')); });
    });

    function AddTemplate(eventTypeId) {
        var left = rows.length, failed = [];
        if (left == 0) return;
        $('#templatesStatus').text('Sparar...');
        $.each(rows, function (i, row) {
            PageMethod('/MethodProxy/Schema2.aspx/AddEvents', { date: row.date, eventTypeId: eventTypeId, orgEventId: null, userId: row.ui, row: 0 }, function (r) {
                if (!r || r.indexOf('ok') != 0) failed.push(row.date + ': ' + (r || 'Passet kunde inte sparas.'));
                if (--left == 0) Done(failed);
            });
        });
    }

    function Done(failed) {
        if (failed.length == 0) { parent.CloseDialog(true); return; }
        $('#templatesStatus').html('<span class="error">' + failed.join('<br/>') + '</span><br/><button type="button" onclick="parent.CloseDialog(true)">Stäng</button>');
    }
</script>
</form>
</body>
</html>
