<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlEditSchemaRules.ascx.cs" Inherits="ctrl_schema_ctrlEditSchemaRules" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlTimePicker" Src="~/ctrl/inner/ctrlTimePicker.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_templates_CtrlTemplateCrudList2" Src="~/ctrl/templates/CtrlTemplateCrudList2.ascx" %>
<uc:ctrl_templates_CtrlTemplateCrudList2 ID="CtrlTemplateCrudList1" runat="server">
<MainTemplate>
<asp:CheckBox ID="cbDay1" runat="server" />
<asp:CheckBox ID="cbDay2" runat="server" />
<asp:CheckBox ID="cbDay3" runat="server" />
<asp:CheckBox ID="cbDay4" runat="server" />
<asp:CheckBox ID="cbDay5" runat="server" />
<asp:CheckBox ID="cbDay6" runat="server" />
<asp:CheckBox ID="cbDay7" runat="server" />
<asp:CheckBox ID="cbDefaultRule" runat="server" />
<asp:DropDownList ID="ddlCompensationType" runat="server"><asp:ListItem Value="0">kr/timme</asp:ListItem><asp:ListItem Value="1">procent</asp:ListItem></asp:DropDownList>
<asp:TextBox ID="dpValidFrom" runat="server" />
<asp:TextBox ID="dpValidTo" runat="server" />
<asp:TextBox ID="tbAlias" runat="server" />
<asp:TextBox ID="tbCalOrder" runat="server" />
<asp:TextBox ID="tbCompensation" runat="server" />
<asp:TextBox ID="tbDatePicker" runat="server" />
<asp:TextBox ID="tbName" runat="server" />
<uc:ctrl_inner_ctrlTimePicker ID="tpTimeEnd1" runat="server" />
<uc:ctrl_inner_ctrlTimePicker ID="tpTimeEnd2" runat="server" />
<uc:ctrl_inner_ctrlTimePicker ID="tpTimeEnd3" runat="server" />
<uc:ctrl_inner_ctrlTimePicker ID="tpTimeEnd4" runat="server" />
<uc:ctrl_inner_ctrlTimePicker ID="tpTimeEnd5" runat="server" />
<uc:ctrl_inner_ctrlTimePicker ID="tpTimeEnd6" runat="server" />
<uc:ctrl_inner_ctrlTimePicker ID="tpTimeEnd7" runat="server" />
<uc:ctrl_inner_ctrlTimePicker ID="tpTimeStart1" runat="server" />
<uc:ctrl_inner_ctrlTimePicker ID="tpTimeStart2" runat="server" />
<uc:ctrl_inner_ctrlTimePicker ID="tpTimeStart3" runat="server" />
<uc:ctrl_inner_ctrlTimePicker ID="tpTimeStart4" runat="server" />
<uc:ctrl_inner_ctrlTimePicker ID="tpTimeStart5" runat="server" />
<uc:ctrl_inner_ctrlTimePicker ID="tpTimeStart6" runat="server" />
<uc:ctrl_inner_ctrlTimePicker ID="tpTimeStart7" runat="server" />
</MainTemplate>
</uc:ctrl_templates_CtrlTemplateCrudList2>
