<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlSchemaType3.ascx.cs" Inherits="ctrl_schema_ctrlSchemaType3" %>
<%@ Register TagPrefix="uc" TagName="ctrl_ContextMenu_ctrlContextMenuRegularSchema" Src="~/ctrl/ContextMenu/ctrlContextMenuRegularSchema.ascx" %>
<uc:ctrl_ContextMenu_ctrlContextMenuRegularSchema ID="ctrlContextMenuRegularSchema1" runat="server" />
<div id="divRadioSortOrder" runat="server"></div>
<asp:PlaceHolder ID="phAdvancedOptions" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phAdvancedOptionsDisabled" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phAdvancedSchemaTools" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phAutoStartGuide" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phAvailableEvents" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phAvailableEventsDisabled" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phContextAddUser" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phContextSendMassMail" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phContextSendMassMailDisabled" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phContextWorkRequest" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phContextWorkRequestDisabled" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phEconomics" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phEconomicsDisabled" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phFBScript" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phFullScreenModeDisabled" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phHoverCSS" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phNewEventTypeHelp" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phNoSchema" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phOtherSchemas" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phPrint" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phPrintDisabled" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phSchemaExist" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phStaffNeeds" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phToggleFullScreenMode" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phUserWishSchema" runat="server"></asp:PlaceHolder>
<asp:Repeater ID="repEventType" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
