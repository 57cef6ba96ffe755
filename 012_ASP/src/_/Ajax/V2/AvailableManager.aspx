<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_AvailableManager.aspx.cs" Inherits="Ajax_V2_AvailableManager" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlTimePicker" Src="~/ctrl/inner/ctrlTimePicker.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><script src="/static/js/js.aspx"></script><title></title></head>
<body>
<form id="form1" runat="server">
<p><asp:Label ID="lblTitle" runat="server" /></p>
<asp:PlaceHolder ID="phTimes" runat="server"><p>Från <uc:ctrl_inner_ctrlTimePicker ID="timePickerStart" runat="server" Value="08:00" /> Till <uc:ctrl_inner_ctrlTimePicker ID="timePickerEnd" runat="server" Value="17:00" /></p></asp:PlaceHolder>
<asp:PlaceHolder ID="phDates" runat="server" Visible="false"><p>Från datum <input type="date" id="dateStart" value="<%= HttpUtility.HtmlAttributeEncode(tbDate) %>" /> Till datum <input type="date" id="dateEnd" value="<%= HttpUtility.HtmlAttributeEncode(tbDate) %>" /></p></asp:PlaceHolder>
<p>Kommentar <input type="text" id="tbAlias" value="<%= tbAlias %>" maxlength="50" /></p>
<input type="button" value="Spara" onclick="saveWish()" />
<div id="divResult"></div>
</form>
<script type="text/javascript">
    // The wish saved (a changed one is made anew), then the wish schedule behind the dialog brought up to date.
    function saveWish() {
        function val(id, none) { return $('#' + id).length ? $('#' + id).val() : none; }
        PageMethod('<%= ResolveUrl("~/MethodProxy/Schema2.aspx/CreateOrUpdateUserWishEvent") %>', {
            eventId: '<%= HttpUtility.JavaScriptStringEncode(tbEid) %>', FkEventTypeClassification: '<%= tbStatus %>', timeStart: val('timePickerStart_hf', '00:00'), timeEnd: val('timePickerEnd_hf', '00:00'),
            comment: $('#tbAlias').val(), name: $('<div/>').html('<%= tbName %>').text(), color: '<%= tbColor %>', date: '<%= HttpUtility.JavaScriptStringEncode(tbDate) %>', dateStart: val('dateStart', ''), dateEnd: val('dateEnd', '')
        }, function (d) { if (d == 'ok') parent.CloseDialog(true); else $('#divResult').text(d); });
    }
</script>
</body>
</html>
