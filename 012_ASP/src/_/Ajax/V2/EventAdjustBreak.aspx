<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="inner_EventAdjustBreak.aspx.cs" Inherits="Ajax_V2_EventAdjustBreak" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlTimePicker" Src="~/ctrl/inner/ctrlTimePicker.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title>
<link rel="stylesheet" href="/static/css/css.aspx" />
<script src="/static/js/js.aspx"></script>
</head>
<body>
<form id="form1" runat="server">
<asp:PlaceHolder ID="phEventExist" runat="server">
    <p>Rast (minuter)<br /><input type="text" id="tbBreakInMinutes" value="<%= tbBreakInMinutes %>" size="4" /></p>
    <p>Rasten börjar<br /><uc:ctrl_inner_ctrlTimePicker ID="tpBrakeStartTime" runat="server" /></p>
    <p id="breakMessage" class="ui-state-error" style="display:none"></p>
    <a href="#" class="btn btn-primary" onclick="return UpdateEventBreak();">Spara</a>
    <a href="#" class="btn btn-default" onclick="parent.CloseDialog(); return false;">Avbryt</a>
</asp:PlaceHolder>
<asp:PlaceHolder ID="phNoEvent" runat="server" Visible="false"><p>Passet kunde inte hittas.</p></asp:PlaceHolder>
<script type="text/javascript">
    function UpdateEventBreak() {
        PageMethod('/Ajax/V2/EventAdjustBreak.aspx/UpdateEventBreak', { eventId: '<%= eventId %>', breakInMinutes: $('#tbBreakInMinutes').val(), breakStartTime: $('#<%= tpBrakeStartTime.ClientID %>_hf').val() }, function (d) {
            if (d == 'ok') parent.CloseDialog(true); else $('#breakMessage').html(d).show();
        });
        return false;
    }
</script>
</form>
</body>
</html>
