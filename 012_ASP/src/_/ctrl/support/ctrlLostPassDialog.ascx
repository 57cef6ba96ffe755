<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlLostPassDialog.ascx.cs" Inherits="ctrl_support_ctrlLostPassDialog" %>
<div class="lostPass">
    <p>Ange ditt användarnamn så skickas en länk för att välja ett nytt lösenord till din e-post och mobil.</p>
    <p>Användarnamn<br /><asp:TextBox ID="tbUsername" runat="server" /></p>
    <input type="button" value="Skicka" onclick="ctrlLostPassDialogSend();" /> <span id="lblLostPass"></span>
</div>
<script type="text/javascript">
    function ctrlLostPassDialogSend() {
        PageMethod('/Default.aspx/ChangePswrdLink', { username: $('#<%= tbUsername.ClientID %>').val() }, function (d) {
            $('#lblLostPass').text(d.Msg);
        });
    }
</script>
