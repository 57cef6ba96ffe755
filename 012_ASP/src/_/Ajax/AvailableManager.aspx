<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AvailableManager.aspx.cs" Inherits="Ajax_AvailableManager" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlColorPicker" Src="~/ctrl/inner/ctrlColorPicker.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlTimePicker" Src="~/ctrl/inner/ctrlTimePicker.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_templates_CtrlDialogFrame" Src="~/ctrl/templates/CtrlDialogFrame.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><script src="/static/js/js.aspx"></script><title></title></head>
<body>
<form id="form1" runat="server">
<uc:ctrl_templates_CtrlDialogFrame ID="CtrlDialogFrame1" runat="server">
<ContentTemplate>
<p>Namn <input type="text" id="tbAvailName" value="<%= HttpUtility.HtmlAttributeEncode(HttpUtility.HtmlDecode(tbName)) %>" /> Färg <uc:ctrl_inner_ctrlColorPicker ID="ctrlColorPicker1" runat="server" /></p>
<p>Kommentar <input type="text" id="tbAvailAlias" value="<%= HttpUtility.HtmlAttributeEncode(HttpUtility.HtmlDecode(tbAlias)) %>" maxlength="50" /></p>
<asp:PlaceHolder ID="phTimes" runat="server"><p>Från <uc:ctrl_inner_ctrlTimePicker ID="timePickerStart" runat="server" Value="08:00" /> till <uc:ctrl_inner_ctrlTimePicker ID="timePickerEnd" runat="server" Value="17:00" /></p></asp:PlaceHolder>
<asp:PlaceHolder ID="phHoliday" runat="server"><p>Från datum <input type="date" id="dpStart" /> till datum <input type="date" id="dpStop" /></p></asp:PlaceHolder>
<asp:PlaceHolder ID="phAvaCheck" runat="server"><p><label><input type="checkbox" id="cbOnAllSchemas" <%= onAllSchemasChecked %> /> På alla scheman</label></p></asp:PlaceHolder>
<input type="button" value="Spara" onclick="saveAvailability()" />
</ContentTemplate>
</uc:ctrl_templates_CtrlDialogFrame>
</form>
<script type="text/javascript">
    // the wish handed on to the wish schedule behind the dialog, whose control saves it (a changed one is made anew)
    function saveAvailability() {
        var fields = { tbAvailStatus: '<%= tbStatus %>', tbAvailName: $('#tbAvailName').val(), tbAvailAlias: $('#tbAvailAlias').val(), tbAvailColor: $('[name=ctrlColorPicker1_hf]').val().replace('#', ''),
            timePickerStart_hf: $('[name=timePickerStart_hf]').val() || '00:00', timePickerEnd_hf: $('[name=timePickerEnd_hf]').val() || '00:00', dpStart: $('#dpStart').val() || '', dpStop: $('#dpStop').val() || '' };
        if ($('#cbOnAllSchemas').prop('checked')) fields.cbOnAllSchemas = 'on';
        parent.ctrlSchemaType1Post('manageAvailability:<%= HttpUtility.JavaScriptStringEncode(eventId) %>', fields);
    }
</script>
</body>
</html>
