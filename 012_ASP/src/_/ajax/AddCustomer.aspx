<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ajax_AddCustomer.aspx.cs" Inherits="ajax_AddCustomer" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>Ny kund</title>
<link rel="stylesheet" href="/static/css/css.aspx" />
<script src="/static/js/js.aspx"></script>
</head>
<body>
<form id="form1" runat="server">
<p>Kundnamn<br /><input type="text" id="tbCustomerName" /></p>
<p>Kundnummer<br /><input type="text" id="tbCustomerNr" /></p>
<p>Adress<br /><input type="text" id="tbAdress" /></p>
<p>Postnummer<br /><input type="text" id="tbZipCode" /> Ort<br /><input type="text" id="tbCity" /></p>
<p>Telefon<br /><input type="text" id="tbTelephone" /> E-post<br /><input type="text" id="tbEmail" /></p>
<input type="button" value="Spara" onclick="AddCustomer();" />
<script type="text/javascript">
    // Saves the customer (~/ajax/UpdateDB.aspx/AddCustomer) and closes the dialog.
    function AddCustomer() {
        var v = function (id) { return document.getElementById(id).value; };
        PageMethod('/ajax/UpdateDB.aspx/AddCustomer', { customerName: v('tbCustomerName'), adress: v('tbAdress'), zipCode: v('tbZipCode'), city: v('tbCity'), telephone: v('tbTelephone'), email: v('tbEmail'), customerNr: v('tbCustomerNr') },
            function () { parent.CloseDialog(true); });
    }
</script>
</form>
</body>
</html>
