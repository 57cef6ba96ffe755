<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrl_schema_ctrlSchemaBuilder.ascx.cs" Inherits="ctrl_schema_ctrlSchemaBuilder" %>
<%@ Register TagPrefix="uc" TagName="ctrl_schema_ctrlSchemaType1" Src="~/ctrl/schema/ctrlSchemaType1.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_templates_CtrlTemplateCrudList" Src="~/ctrl/templates/CtrlTemplateCrudList.ascx" %>
<asp:DropDownList ID="ddlWeekViewType" runat="server" OnSelectedIndexChanged="ddlWeekViewType_SelectedIndexChanged" AutoPostBack="true" />
<asp:TextBox ID="tbName" runat="server" />
<asp:CheckBox ID="cbActive" runat="server" />
<uc:ctrl_schema_ctrlSchemaType1 ID="ctrlSchemaType11" runat="server" />
<asp:HiddenField ID="hfSchemaRepId" runat="server" />
<asp:PlaceHolder ID="phRollOutResults" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phRollByOne" runat="server"></asp:PlaceHolder>
<uc:ctrl_templates_CtrlTemplateCrudList ID="CtrlTemplateCrudList1" runat="server" />
<asp:PlaceHolder ID="phDisableDate" runat="server"></asp:PlaceHolder>
