<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlEditObjects.ascx.cs" Inherits="ctrl_object_ctrlEditObjects" %>
<%@ Register TagPrefix="uc" TagName="ctrl_object_ctrlObjectComboBox" Src="~/ctrl/object/ctrlObjectComboBox.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_templates_CtrlTemplateCrudList2" Src="~/ctrl/templates/CtrlTemplateCrudList2.ascx" %>
<uc:ctrl_templates_CtrlTemplateCrudList2 ID="CtrlTemplateCrudList1" runat="server">
<MainTemplate>
<uc:ctrl_object_ctrlObjectComboBox ID="CtrlOBjectComboBox1" runat="server" />
<asp:CheckBox ID="cbShowAll" runat="server" AutoPostBack="true" />
<asp:TextBox ID="tbName" runat="server" />
<asp:TextBox ID="tbDescription" runat="server" />
<asp:TextBox ID="tbCarNr" runat="server" />
<asp:TextBox ID="tbRegNr" runat="server" />
<asp:TextBox ID="tbCellPhone" runat="server" />
<asp:Label ID="lblErrCellPhone" runat="server" />
<asp:DropDownList ID="ddlStaffGroup" runat="server"></asp:DropDownList>
<asp:TextBox ID="tbNewEmployeeGroup" runat="server" />
<asp:DropDownList ID="ddlObjectType" runat="server"></asp:DropDownList>
<asp:CheckBox ID="chkBxActive" runat="server" />
<asp:Label ID="lblErrActivedate" runat="server" />
<asp:Label ID="lblErrComments" runat="server" />
<asp:TextBox ID="tbComments" runat="server" />
</MainTemplate>
</uc:ctrl_templates_CtrlTemplateCrudList2>
