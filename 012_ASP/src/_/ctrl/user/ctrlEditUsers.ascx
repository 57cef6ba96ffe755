<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlEditUsers.ascx.cs" Inherits="ctrl_user_ctrlEditUsers" %>
<%@ Register TagPrefix="uc" TagName="ctrl_competence_ctrlCompetenceList" Src="~/ctrl/competence/ctrlCompetenceList.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_templates_CtrlTemplateCrudList2" Src="~/ctrl/templates/CtrlTemplateCrudList2.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_user_ctrlUserBigList" Src="~/ctrl/user/ctrlUserBigList.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_user_ctrlUserComboBox" Src="~/ctrl/user/ctrlUserComboBox.ascx" %>
<uc:ctrl_templates_CtrlTemplateCrudList2 ID="CtrlTemplateCrudList1" runat="server">
<MainTemplate>
<uc:ctrl_user_ctrlUserComboBox ID="CtrlUserComboBox1" runat="server" />
<asp:Button ID="btnLoginAsUser" runat="server" Text="OK" OnClick="btnLoginAsUser_OnClick" />
<asp:Button ID="btnSendLogin" runat="server" Text="OK" OnClick="btnSendLogin_click" />
<asp:CheckBox ID="cbShowAll" runat="server" AutoPostBack="true" />
<asp:CheckBox ID="cbUserCanViewAllSchema" runat="server" />
<uc:ctrl_competence_ctrlCompetenceList ID="ctrlCompetenceList" runat="server" />
<asp:DropDownList ID="ddlLevel" runat="server"></asp:DropDownList>
<asp:DropDownList ID="ddlStaffGroup" runat="server"></asp:DropDownList>
<asp:DropDownList ID="ddlUserUnionDeal" runat="server"></asp:DropDownList>
<asp:Label ID="lblCurrentSalary" runat="server" />
<asp:Label ID="lblErrCellPhone" runat="server" />
<asp:Label ID="lblErrEmail" runat="server" />
<asp:Label ID="lblErrPassword" runat="server" />
<asp:Label ID="lblErrUserlevel" runat="server" />
<asp:Label ID="lblErrUsername" runat="server" />
<asp:PlaceHolder ID="phSalaryTab" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phSalaryTabSelect" runat="server"></asp:PlaceHolder>
<asp:RadioButtonList ID="rbSallaryType" runat="server"></asp:RadioButtonList>
<asp:RadioButton ID="rbUserActive" runat="server" />
<asp:RadioButton ID="rbUserInactive" runat="server" />
<asp:Repeater ID="repSchemaList" runat="server">
    <ItemTemplate><label><input type="checkbox" name="cbSchemasToView" value="<%# Eval("pkId") %>" <%# IsSchemaVisible((string)Eval("pkId")) %> /><%# HttpUtility.HtmlEncode(Eval("name")) %></label><br /></ItemTemplate>
</asp:Repeater>
<asp:TextBox ID="tbAdress" runat="server" />
<asp:TextBox ID="tbAltEmployeeTax" runat="server" />
<asp:TextBox ID="tbArea" runat="server" />
<asp:TextBox ID="tbCellPhone" runat="server" />
<asp:TextBox ID="tbCity" runat="server" />
<asp:TextBox ID="tbClearingnummer" runat="server" />
<asp:TextBox ID="tbComments" runat="server" />
<asp:TextBox ID="tbEmail" runat="server" />
<asp:TextBox ID="tbExternalEmployeeNumber" runat="server" />
<asp:TextBox ID="tbFirstname" runat="server" />
<asp:TextBox ID="tbKontonummer" runat="server" />
<asp:TextBox ID="tbLastname" runat="server" />
<asp:TextBox ID="tbNewEmployeeGroup" runat="server" />
<asp:TextBox ID="tbPassword" runat="server" />
<asp:TextBox ID="tbPersonalNumber" runat="server" />
<asp:TextBox ID="tbPersonalNumber2" runat="server" />
<asp:TextBox ID="tbPostalCode" runat="server" />
<asp:TextBox ID="tbSalaryData" runat="server" Text="[]" />
<asp:TextBox ID="tbTaxiNumber" runat="server" />
<asp:TextBox ID="tbUsername" runat="server" />
<asp:TextBox ID="tbWorkMinutesPerDay" runat="server" />
<uc:ctrl_user_ctrlUserBigList ID="ucctrlUserBigList" runat="server" />
</MainTemplate>
</uc:ctrl_templates_CtrlTemplateCrudList2>
