<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="inner_EventAdjustCustomer.aspx.cs" Inherits="Ajax_V2_EventAdjustCustomer" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title>
<link rel="stylesheet" href="/static/css/css.aspx" />
<script src="/static/js/js.aspx"></script>
</head>
<body>
<form id="form1" runat="server">
<asp:PlaceHolder ID="phEventExist" runat="server">
    <p>Kund, projekt eller aktivitet<br />
    <select id="selAccountable">
        <option value="<%= HttpUtility.HtmlAttributeEncode(accountableId) %>">- Behåll nuvarande -</option>
        <asp:PlaceHolder ID="phOptionRemove" runat="server"><option value="">- Ingen kund -</option></asp:PlaceHolder>
        <%= GetCustomerList() %>
    </select></p>
    <p id="customerMessage" class="ui-state-error" style="display:none"></p>
    <a href="#" class="btn btn-primary" onclick="return UpdateCustomerFK();">Spara</a>
    <a href="#" class="btn btn-default" onclick="parent.CloseDialog(); return false;">Avbryt</a>
</asp:PlaceHolder>
<asp:PlaceHolder ID="phNoEvent" runat="server" Visible="false"><p>Passet kunde inte hittas.</p></asp:PlaceHolder>
<script type="text/javascript">
    function UpdateCustomerFK() {
        PageMethod('/Ajax/V2/EventAdjustCustomer.aspx/UpdateCustomerFK', { eventId: '<%= eventId %>', AccountableId: $('#selAccountable').val() }, function (d) {
            if (d == 'ok') parent.CloseDialog(true); else $('#customerMessage').text(d).show();
        });
        return false;
    }
</script>
</form>
</body>
</html>
