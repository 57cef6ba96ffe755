// File exports of the report screens.

// Lönerapport (ctrlNewSalary): the payroll workbook of the period shown, for the chosen union deal, cost centre and sort order.
function ExportSalaryExcel(from, to, unionSelect, stationSelect, orderBySelect) {
    var union = $('#' + unionSelect + ' option:selected'), orderBy = $('#' + orderBySelect + ' option:selected');
    location.href = 'Ajax/export/ExcelNewExport.aspx?dateStart=' + from + '&dateEnd=' + to + '&uid=' + union.val() + '&uname=' + encodeURIComponent(union.text()) +
        '&orderByIndex=' + orderBy.val() + '&orderByName=' + encodeURIComponent(orderBy.text()) + '&sid=' + $('#' + stationSelect).val() +
        '&statname=' + encodeURIComponent($('#' + stationSelect + ' option:selected').text()) + ($('#cbOnlyAttested').is(':checked') ? '&onlyAttested=1' : '');
}

// Lönerapport: the workbook of one union deal (ExcelExport), grouped by the chosen sort order.
function ExportUnionDealExcel(from, to, unionSelect, orderBySelect) {
    var union = $('#' + unionSelect + ' option:selected'), orderBy = $('#' + orderBySelect + ' option:selected');
    location.href = 'Ajax/export/ExcelExport.aspx?dateStart=' + from + '&dateEnd=' + to + '&uid=' + union.val() + '&uname=' + encodeURIComponent(union.text()) +
        '&orderByIndex=' + orderBy.val() + '&orderByName=' + encodeURIComponent(orderBy.text());
}

// Lönerapport: a payroll system's file (sys: visma, paxml, hogiaschema, hogiaexceptions) of the period shown.
function ExportSalaryFile(sys, from, to, unionSelect, stationSelect) {
    var union = $('#' + unionSelect + ' option:selected');
    location.href = 'Export/XMLexport2.aspx?from=' + from + '&to=' + to + '&sys=' + sys + '&uid=' + union.val() + '&un=' + encodeURIComponent(union.text()) +
        '&sid=' + $('#' + stationSelect).val();
}
