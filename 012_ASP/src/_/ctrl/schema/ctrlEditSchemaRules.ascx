<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlEditSchemaRules.ascx.cs" Inherits="ctrl_schema_ctrlEditSchemaRules" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlTimePicker" Src="~/ctrl/inner/ctrlTimePicker.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_templates_CtrlTemplateCrudList2" Src="~/ctrl/templates/CtrlTemplateCrudList2.ascx" %>
<uc:ctrl_templates_CtrlTemplateCrudList2 ID="CtrlTemplateCrudList1" runat="server">
<MainTemplate>
<table class="form">
    <tr><th>Namn</th><td><asp:TextBox ID="tbName" runat="server" /></td></tr>
    <tr><th>Kortnamn</th><td><asp:TextBox ID="tbAlias" runat="server" /></td></tr>
    <tr><th>Beräkningsordning</th><td><asp:TextBox ID="tbCalOrder" runat="server" /></td></tr>
    <tr><th>Ersättning</th><td><asp:TextBox ID="tbCompensation" runat="server" /> <asp:DropDownList ID="ddlCompensationType" runat="server"><asp:ListItem Value="0">kr/timme</asp:ListItem><asp:ListItem Value="1">procent</asp:ListItem></asp:DropDownList></td></tr>
    <tr><th>Regeltyp</th><td><label><input type="radio" name="rbRuleType" value="0" <%= RBtnRuleTypeDynamic %> /> Period</label> <label><input type="radio" name="rbRuleType" value="1" <%= RBtnRuleTypeFixed %> /> Fast datum</label></td></tr>
    <tr><th>Gäller från</th><td><asp:TextBox ID="dpValidFrom" runat="server" /></td></tr>
    <tr><th>Gäller till</th><td><asp:TextBox ID="dpValidTo" runat="server" /></td></tr>
    <tr><th>Datum</th><td><asp:TextBox ID="tbDatePicker" runat="server" /></td></tr>
    <tr><th>Måndag</th><td><asp:CheckBox ID="cbDay1" runat="server" Text="Gäller" /> från <uc:ctrl_inner_ctrlTimePicker ID="tpTimeStart1" runat="server" /> till <uc:ctrl_inner_ctrlTimePicker ID="tpTimeEnd1" runat="server" /></td></tr>
    <tr><th>Tisdag</th><td><asp:CheckBox ID="cbDay2" runat="server" Text="Gäller" /> från <uc:ctrl_inner_ctrlTimePicker ID="tpTimeStart2" runat="server" /> till <uc:ctrl_inner_ctrlTimePicker ID="tpTimeEnd2" runat="server" /></td></tr>
    <tr><th>Onsdag</th><td><asp:CheckBox ID="cbDay3" runat="server" Text="Gäller" /> från <uc:ctrl_inner_ctrlTimePicker ID="tpTimeStart3" runat="server" /> till <uc:ctrl_inner_ctrlTimePicker ID="tpTimeEnd3" runat="server" /></td></tr>
    <tr><th>Torsdag</th><td><asp:CheckBox ID="cbDay4" runat="server" Text="Gäller" /> från <uc:ctrl_inner_ctrlTimePicker ID="tpTimeStart4" runat="server" /> till <uc:ctrl_inner_ctrlTimePicker ID="tpTimeEnd4" runat="server" /></td></tr>
    <tr><th>Fredag</th><td><asp:CheckBox ID="cbDay5" runat="server" Text="Gäller" /> från <uc:ctrl_inner_ctrlTimePicker ID="tpTimeStart5" runat="server" /> till <uc:ctrl_inner_ctrlTimePicker ID="tpTimeEnd5" runat="server" /></td></tr>
    <tr><th>Lördag</th><td><asp:CheckBox ID="cbDay6" runat="server" Text="Gäller" /> från <uc:ctrl_inner_ctrlTimePicker ID="tpTimeStart6" runat="server" /> till <uc:ctrl_inner_ctrlTimePicker ID="tpTimeEnd6" runat="server" /></td></tr>
    <tr><th>Söndag</th><td><asp:CheckBox ID="cbDay7" runat="server" Text="Gäller" /> från <uc:ctrl_inner_ctrlTimePicker ID="tpTimeStart7" runat="server" /> till <uc:ctrl_inner_ctrlTimePicker ID="tpTimeEnd7" runat="server" /></td></tr>
</table>
<asp:CheckBox ID="cbDefaultRule" runat="server" Text="Standardregel" />
</MainTemplate>
</uc:ctrl_templates_CtrlTemplateCrudList2>
