<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlWizard.ascx.cs" Inherits="ctrl_wizard_ctrlWizard" %>
<asp:PlaceHolder ID="phErrorForm" runat="server" Visible="false"><div class="error"><%= ErrorReason %></div></asp:PlaceHolder>
<asp:PlaceHolder ID="phWizardSuccess" runat="server" Visible="false"><div class="success">Företaget är skapat. Logga in på <a href="default.aspx">startsidan</a>.</div></asp:PlaceHolder>
<asp:PlaceHolder ID="phWizardForm" runat="server">
<h1>Registrera företag</h1>
<asp:PlaceHolder ID="phSimpleForm" runat="server">
    <p><label for="adminEmail">E-post</label> <input type="text" id="adminEmail" name="adminEmail" /></p>
    <p><label for="adminCellphone">Mobilnummer</label> <input type="text" id="adminCellphone" name="adminCellphone" /></p>
</asp:PlaceHolder>
<asp:PlaceHolder ID="phFullForm" runat="server">
    <p><label for="CompanyName">Företagsnamn</label> <input type="text" id="CompanyName" name="CompanyName" /></p>
    <p><label for="CompanyAdress">Adress</label> <input type="text" id="CompanyAdress" name="CompanyAdress" /></p>
    <p><label for="CompanyPostNumber">Postnummer</label> <input type="text" id="CompanyPostNumber" name="CompanyPostNumber" /></p>
    <p><label for="CompanyCity">Ort</label> <input type="text" id="CompanyCity" name="CompanyCity" /></p>
    <p><label for="CompanyOrgNumber">Organisationsnummer</label> <input type="text" id="CompanyOrgNumber" name="CompanyOrgNumber" /></p>
    <p><label for="AdminFirstName">Förnamn</label> <input type="text" id="AdminFirstName" name="AdminFirstName" /></p>
    <p><label for="AdminLastName">Efternamn</label> <input type="text" id="AdminLastName" name="AdminLastName" /></p>
    <p><label for="AdminEmail">E-post</label> <input type="text" id="AdminEmail" name="AdminEmail" /></p>
    <p><label for="AdminCellphone">Mobilnummer</label> <input type="text" id="AdminCellphone" name="AdminCellphone" /></p>
    <p><label for="AdminUserName">Användarnamn</label> <input type="text" id="AdminUserName" name="AdminUserName" /></p>
    <p><label for="AdminPassword">Lösenord</label> <input type="password" id="AdminPassword" name="AdminPassword" /></p>
    <p><label for="employee1FirstName">Anställd 1 förnamn</label> <input type="text" id="employee1FirstName" name="employee1FirstName" /></p>
    <p><label for="employee1LastName">Anställd 1 efternamn</label> <input type="text" id="employee1LastName" name="employee1LastName" /></p>
    <p><label for="employee2FirstName">Anställd 2 förnamn</label> <input type="text" id="employee2FirstName" name="employee2FirstName" /></p>
    <p><label for="employee2LastName">Anställd 2 efternamn</label> <input type="text" id="employee2LastName" name="employee2LastName" /></p>
    <p><label for="employee3FirstName">Anställd 3 förnamn</label> <input type="text" id="employee3FirstName" name="employee3FirstName" /></p>
    <p><label for="employee3LastName">Anställd 3 efternamn</label> <input type="text" id="employee3LastName" name="employee3LastName" /></p>
</asp:PlaceHolder>
<asp:PlaceHolder ID="phRequirePassword" runat="server" Visible="false">
    <p><label for="adminPwd">Välj lösenord</label> <input type="password" id="adminPwd" name="adminPwd" /></p>
    <p><label for="adminPwdRepeat">Upprepa lösenord</label> <input type="password" id="adminPwdRepeat" name="adminPwdRepeat" /></p>
</asp:PlaceHolder>
<asp:PlaceHolder ID="phRequireCaptcha" runat="server" Visible="false">
    <p><label for="captcha">Vad är ett plus två? - Svara med bokstäver</label> <input type="text" id="captcha" name="captcha" /></p>
</asp:PlaceHolder>
    <p><input type="submit" value="Skapa konto" /></p>
</asp:PlaceHolder>
