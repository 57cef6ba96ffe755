<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlEditEventType.ascx.cs" Inherits="ctrl_schema_ctrlEditEventType" %>
<%@ Import Namespace="System.Linq" %>
<%@ Register TagPrefix="uc" TagName="ctrl_competence_ctrlCompetenceComboBox" Src="~/ctrl/competence/ctrlCompetenceComboBox.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_competence_ctrlCompetenceList" Src="~/ctrl/competence/ctrlCompetenceList.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlColorPicker" Src="~/ctrl/inner/ctrlColorPicker.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlExportDespiteAbsencePicker" Src="~/ctrl/inner/ctrlExportDespiteAbsencePicker.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlFactorPicker" Src="~/ctrl/inner/ctrlFactorPicker.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlSchemaSelectPicker" Src="~/ctrl/inner/ctrlSchemaSelectPicker.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlTimePicker" Src="~/ctrl/inner/ctrlTimePicker.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_manual_ctrlManualEditEventType" Src="~/ctrl/manual/ctrlManualEditEventType.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_templates_CtrlTemplateCrudList2" Src="~/ctrl/templates/CtrlTemplateCrudList2.ascx" %>
<uc:ctrl_templates_CtrlTemplateCrudList2 ID="CtrlTemplateCrudList1" runat="server">
<MainTemplate>
<p><asp:CheckBox ID="cbShowAll" runat="server" AutoPostBack="true" Text="Visa även inaktiva" />
<asp:DropDownList ID="ddlSchemas" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSchemas_SelectedIndexChanged"></asp:DropDownList></p>
Start: <uc:ctrl_inner_ctrlTimePicker ID="timePickerStart" runat="server" />
Slut: <uc:ctrl_inner_ctrlTimePicker ID="timePickerEnd" runat="server" />
<br />Inkluderad rast (min): <asp:TextBox ID="tbBrake" runat="server" />
Rasten börjar: <uc:ctrl_inner_ctrlTimePicker ID="tpBrakeStartTime" runat="server" />
<br />Namn: <asp:TextBox ID="tbName" runat="server" />
Kommentar: <asp:TextBox ID="tbAlias" runat="server" />
<div id="divTextBox" runat="server"></div>
<br />Färg: <uc:ctrl_inner_ctrlColorPicker ID="ctrlColorPicker1" runat="server" />
<div id="divColor" runat="server"></div>
<asp:RadioButtonList ID="rbBgImage" runat="server"></asp:RadioButtonList>
<div id="divPattern" runat="server"></div>
<input type="hidden" id="hfSchemaFKId" runat="server" />
Schema: <uc:ctrl_inner_ctrlSchemaSelectPicker ID="ctrlSchemaSelectPicker1" runat="server" />
<script type="text/javascript">
    $(function () {
        var hf = $('#<%= hfSchemaFKId.ClientID %>'), picker = $('#<%= ctrlSchemaSelectPicker1.ClientID %>');
        if (hf.val()) picker.val(hf.val());
        hf.val(picker.val());
        picker.change(function () { hf.val(this.value); });
    });
</script>
<div id="divSchemaSelect" runat="server"></div>
<asp:CheckBox ID="chkBxActive" runat="server" Text="Aktiv" />
<asp:PlaceHolder ID="phEditEventWarning" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phOptionRemove" runat="server"></asp:PlaceHolder>
<input type="hidden" id="hfAccountable" runat="server" />
<asp:PlaceHolder ID="phAccountable" runat="server"></asp:PlaceHolder>
<table class="list"><tr><th>Timklass</th><th>Från</th><th>Till</th><th>Faktor</th><th>Exportera</th></tr>
<asp:Repeater ID="repEventClass" runat="server">
    <ItemTemplate><tr><td><select name="<%# Container.UniqueID %>$ddlEventClassTypeSavedRows"><option value="-1">-- Ta bort --</option><%# string.Join("", GetEventClassTypes().Select(t => "<option value='" + t.id + "'" + (t.id.ToString() == Convert.ToString(Eval("EventClass.fkEventClassTypeId")) ? " selected='selected'" : "") + ">" + HttpUtility.HtmlEncode(t.name) + "</option>")) %></select></td><td><uc:ctrl_inner_ctrlTimePicker ID="tbTimeStart" runat="server" NameAppend='<%# Container.ItemIndex.ToString() %>' Value='<%# Convert.ToString(Eval("EventClass.StartTime")) %>' /></td><td><uc:ctrl_inner_ctrlTimePicker ID="tbTimeEnd" runat="server" NameAppend='<%# Container.ItemIndex.ToString() %>' Value='<%# Convert.ToString(Eval("EventClass.EndTime")) %>' /></td><td style="display:<%# UsesFactor((bool)Eval("EventClassType.hasFactor")) %>"><uc:ctrl_inner_ctrlFactorPicker ID="tbFactor" runat="server" NameAppend='<%# Container.ItemIndex.ToString() %>' Value='<%# Factor((double)Eval("EventClass.factor")) %>' /></td><td><uc:ctrl_inner_ctrlExportDespiteAbsencePicker ID="cbExport" runat="server" NameAppend='<%# Container.ItemIndex.ToString() %>' Checked='<%# (bool)Eval("EventClass.exportDespiteAbsence") %>' /></td></tr></ItemTemplate>
</asp:Repeater>
</table>
Ny timklass: <asp:DropDownList ID="ddlEventClassTypeExtraRow1" runat="server"></asp:DropDownList>
från <uc:ctrl_inner_ctrlTimePicker ID="tbTimeStartExtraRow1" runat="server" />
<div id="ddlEventClassTypeExtraRow1_tbTimeStartExtraRow" runat="server"></div>
till <uc:ctrl_inner_ctrlTimePicker ID="tbTimeEndExtraRow1" runat="server" />
<div id="ddlEventClassTypeExtraRow1_tbTimeEndExtraRow" runat="server"></div>
faktor <uc:ctrl_inner_ctrlFactorPicker ID="tbFactorExtraRow1" runat="server" />
<div id="ddlEventClassTypeExtraRow1_divFactor" runat="server"></div>
exportera trots frånvaro <uc:ctrl_inner_ctrlExportDespiteAbsencePicker ID="cbExportExtraRow1" runat="server" />
<div id="ddlEventClassTypeExtraRow1_divExport" runat="server"></div>
<br />Ny timklass: <asp:DropDownList ID="ddlEventClassTypeExtraRow2" runat="server"></asp:DropDownList>
från <uc:ctrl_inner_ctrlTimePicker ID="tbTimeStartExtraRow2" runat="server" />
<div id="ddlEventClassTypeExtraRow2_tbTimeStartExtraRow" runat="server"></div>
till <uc:ctrl_inner_ctrlTimePicker ID="tbTimeEndExtraRow2" runat="server" />
<div id="ddlEventClassTypeExtraRow2_tbTimeEndExtraRow" runat="server"></div>
faktor <uc:ctrl_inner_ctrlFactorPicker ID="tbFactorExtraRow2" runat="server" />
<div id="ddlEventClassTypeExtraRow2_divFactor" runat="server"></div>
exportera trots frånvaro <uc:ctrl_inner_ctrlExportDespiteAbsencePicker ID="cbExportExtraRow2" runat="server" />
<div id="ddlEventClassTypeExtraRow2_divExport" runat="server"></div>
<br />Ny timklass: <asp:DropDownList ID="ddlEventClassTypeExtraRow3" runat="server"></asp:DropDownList>
från <uc:ctrl_inner_ctrlTimePicker ID="tbTimeStartExtraRow3" runat="server" />
<div id="ddlEventClassTypeExtraRow3_tbTimeStartExtraRow" runat="server"></div>
till <uc:ctrl_inner_ctrlTimePicker ID="tbTimeEndExtraRow3" runat="server" />
<div id="ddlEventClassTypeExtraRow3_tbTimeEndExtraRow" runat="server"></div>
faktor <uc:ctrl_inner_ctrlFactorPicker ID="tbFactorExtraRow3" runat="server" />
<div id="ddlEventClassTypeExtraRow3_divFactor" runat="server"></div>
exportera trots frånvaro <uc:ctrl_inner_ctrlExportDespiteAbsencePicker ID="cbExportExtraRow3" runat="server" />
<div id="ddlEventClassTypeExtraRow3_divExport" runat="server"></div>
<uc:ctrl_competence_ctrlCompetenceComboBox ID="ctrlCompetenceComboBox" runat="server" />
<uc:ctrl_competence_ctrlCompetenceList ID="ctrlCompetenceList" runat="server" />
<script type="text/javascript">
    // a competence ticked on a template that is in use: when staff with its coming shifts lack it, they are shown
    $(function () {
        var eventTypeId = '<%= EventTypeId %>', page = '/ctrl/competence/CompetenceUnauthorizedUsersByEventType.aspx';
        $('#<%= ctrlCompetenceList.ClientID %>_list input.cbCompetence').change(function () {
            var competenceId = this.value;
            if (eventTypeId && this.checked) PageMethod(page + '/CheckUsersForEventType', { eventTypeId: eventTypeId, competenceId: competenceId }, function (d) {
                if (d.ID == 1) OpenDialog(page + '?e=' + eventTypeId + '&c=' + competenceId, d.Msg, 480, 360);
            });
        });
    });
</script>
<uc:ctrl_manual_ctrlManualEditEventType ID="ctrlManualEditEventType1" runat="server" />
</MainTemplate>
</uc:ctrl_templates_CtrlTemplateCrudList2>
