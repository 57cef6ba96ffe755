<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlSchemaType1.ascx.cs" Inherits="ctrl_schema_ctrlSchemaType1" %>
<%@ Register TagPrefix="uc" TagName="ctrl_schema_ctrlSchemaRulesDispaly" Src="~/ctrl/schema/ctrlSchemaRulesDispaly.ascx" %>
<asp:HiddenField ID="hbCurrentRow" runat="server" />
<asp:HiddenField ID="hbCurrentEventId" runat="server" />
<asp:HiddenField ID="hbCurrentUserId" runat="server" />
<asp:HiddenField ID="hbCurrentEventSwapId" runat="server" />
<asp:HiddenField ID="hbCurrentUserDate" runat="server" />
<div id="liRequestAbsence" runat="server"></div>
<div id="liRequestSwapByUser" runat="server"></div>
<div id="liRequestSwapByUserTarget" runat="server"></div>
<div id="liInfoEditAvaliability" runat="server"></div>
<div id="liAddIsAvaliableFull" runat="server"></div>
<div id="liAddIsNotAvaliableFull" runat="server"></div>
<div id="liAddHolidayRequestFull" runat="server"></div>
<div id="liAddIsAvaliable" runat="server"></div>
<div id="liAddIsNotAvaliable" runat="server"></div>
<div id="liAddHolidayRequest" runat="server"></div>
<div id="liInfoEditEvent" runat="server"></div>
<div id="liMoveEvent" runat="server"></div>
<div id="liAbsenseEvent1" runat="server"></div>
<div id="liAbsenseEvent2" runat="server"></div>
<div id="liTimeOff" runat="server"></div>
<div id="liConfirmHolidayRequest" runat="server"></div>
<asp:Repeater ID="repEventType" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:PlaceHolder ID="phSwapImg" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phSwapImgAll" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phInfoUser" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phEditUser" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phRemoveUser" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phRemoveUserAll" runat="server"></asp:PlaceHolder>
<div id="divAddUser" runat="server"></div>
<div id="divJobRequest" runat="server"></div>
<div id="divPrint" runat="server"></div>
<div id="divShowComments" runat="server"></div>
<div id="divShowAvailable" runat="server"></div>
<div id="divHideAvailable" runat="server"></div>
<div id="divShowAckTimes" runat="server"></div>
<div id="divHideAckTimes" runat="server"></div>
<div id="divStaffNeeds" runat="server"></div>
<asp:DropDownList ID="ddlUserSortOrder" runat="server" OnSelectedIndexChanged="ddlUserSortOrder_SelectedIndexChanged" AutoPostBack="true" />
<div id="divSortUsers" runat="server"></div>
<asp:PlaceHolder ID="phInformAboutUserWish" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phStaffNeedsInfo" runat="server"></asp:PlaceHolder>
<asp:Repeater ID="repSchemaRequests" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repSchemaUsers" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:Panel ID="pnlEmptySchema" runat="server"></asp:Panel>
<asp:Repeater ID="repSchemaWork" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<uc:ctrl_schema_ctrlSchemaRulesDispaly ID="ctrlSchemaRulesDispaly1" runat="server" />
<asp:Panel ID="pnlCost" runat="server"></asp:Panel>
<asp:Panel ID="pnlAvaliabilityInfo" runat="server"></asp:Panel>
<asp:PlaceHolder ID="pnlRollingExtraWeek" runat="server"></asp:PlaceHolder>
<asp:Panel ID="pnlSchema" runat="server"></asp:Panel>
