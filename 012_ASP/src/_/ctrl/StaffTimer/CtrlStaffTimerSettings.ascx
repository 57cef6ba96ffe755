<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CtrlStaffTimerSettings.ascx.cs" Inherits="ctrl_StaffTimer_CtrlStaffTimerSettings" %>
<div class="staffTimerSettings">
<h3>Inställningar för stämpelklockan</h3>
<asp:PlaceHolder ID="phInfoNotSaved" runat="server"><p class="ui-state-error">Spara företagsuppgifterna nedan innan stämpelklockan aktiveras.</p></asp:PlaceHolder>
<asp:PlaceHolder ID="phStaffTimerAllUnitsEnabled" runat="server" Visible="false"><p><%= ClockActivatedOnAllUnits %></p></asp:PlaceHolder>
<asp:PlaceHolder ID="phStaffTimerEnabled" runat="server" Visible="false"><p><%= ClockActivatedOnThisUnit %></p></asp:PlaceHolder>
<asp:PlaceHolder ID="phStaffTimerDisabled" runat="server" Visible="false"><p><%= ClockDeactivatedOnThisUnit %></p></asp:PlaceHolder>
<p>Kostnadsställe<br /><asp:DropDownList ID="ddlStation" runat="server" OnSelectedIndexChanged="ddlStation_OnSelectedIndexChanged" AutoPostBack="true" /></p>
<p>Schema<br /><asp:DropDownList ID="ddlSchema" runat="server" OnSelectedIndexChanged="ddlSchema_OnSelectedIndexChanged" AutoPostBack="true" /></p>
<p><asp:Button ID="btnEnableStaffTimer" runat="server" Text="Aktivera/avaktivera stämpelklockan på den här datorn" OnClick="btnEnableStaffTimer_Click" /></p>
<asp:PlaceHolder ID="phErrorMessage" runat="server" Visible="false">
    <div class="ui-state-error">Stämpelklockan kan inte aktiveras förrän alla användare har personnummer. Dessa användare saknar personnummer:
    <ul><asp:Repeater ID="repUsers" runat="server"><ItemTemplate><li><%# HttpUtility.HtmlEncode(Eval("FullName")) %></li></ItemTemplate></asp:Repeater></ul></div>
</asp:PlaceHolder>
<h4>Företagsuppgifter för personalliggaren</h4>
<asp:TextBox ID="pkId" runat="server" style="display:none" />
<table>
    <tr><td>Företagsnamn</td><td><asp:TextBox ID="tbCompanyName" runat="server" /></td></tr>
    <tr><td>Organisationsnummer</td><td><asp:TextBox ID="tbOrgnr" runat="server" /></td></tr>
    <tr><td>Arbetsplatsens namn</td><td><asp:TextBox ID="tbWorkplaceName" runat="server" /></td></tr>
    <tr><td>Adress</td><td><asp:TextBox ID="tbWorkplaceAddress" runat="server" /></td></tr>
    <tr><td>Postnummer</td><td><asp:TextBox ID="tbWorkplaceZipCode" runat="server" /></td></tr>
    <tr><td>Ort</td><td><asp:TextBox ID="tbWorkplaceCity" runat="server" /></td></tr>
    <tr><td>Marginal kring passets tider (minuter)</td><td><asp:TextBox ID="tbMinFlex" runat="server" /></td></tr>
    <tr><td>Snabbinloggning</td><td><asp:CheckBox ID="cbQuickLogin" runat="server" /></td></tr>
    <tr><td>Pass kan skapas vid instämpling</td><td><asp:DropDownList ID="ddlAllowEventCreation" runat="server"><asp:ListItem Value="False">Nej</asp:ListItem><asp:ListItem Value="True">Ja</asp:ListItem></asp:DropDownList></td></tr>
    <tr><td>Raster kan stämplas</td><td><asp:DropDownList ID="ddlAllowStafftimeBreaks" runat="server"><asp:ListItem Value="False">Nej</asp:ListItem><asp:ListItem Value="True">Ja</asp:ListItem></asp:DropDownList></td></tr>
    <tr><td>Kommentar krävs</td><td><asp:DropDownList ID="ddlForceComments" runat="server"><asp:ListItem Value="False">Nej</asp:ListItem><asp:ListItem Value="True">Ja</asp:ListItem></asp:DropDownList></td></tr>
    <tr><td>Nya användare skapas med personnummer</td><td><asp:DropDownList ID="ddlAllowCreateNewUser" runat="server"><asp:ListItem Value="False">Nej</asp:ListItem><asp:ListItem Value="True">Ja</asp:ListItem></asp:DropDownList></td></tr>
    <tr><td>Aktivera stämpelklocka på alla enheter</td><td><asp:DropDownList ID="ddlMultiUnitStaffTimer" runat="server" OnSelectedIndexChanged="ddlToggleMultiUnitStaffTimer_Change" AutoPostBack="true"><asp:ListItem Value="False">Nej</asp:ListItem><asp:ListItem Value="True">Ja</asp:ListItem></asp:DropDownList></td></tr>
</table>
<asp:Button ID="btnSaveInfo" runat="server" Text="Spara" OnClick="btnSaveInfo_Click" />
</div>
