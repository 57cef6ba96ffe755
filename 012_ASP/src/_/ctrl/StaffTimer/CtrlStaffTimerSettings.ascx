<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CtrlStaffTimerSettings.ascx.cs" Inherits="ctrl_StaffTimer_CtrlStaffTimerSettings" %>
<asp:CheckBox ID="cbQuickLogin" runat="server" />
<asp:DropDownList ID="ddlAllowCreateNewUser" runat="server" />
<asp:DropDownList ID="ddlAllowEventCreation" runat="server" />
<asp:DropDownList ID="ddlAllowStafftimeBreaks" runat="server" />
<asp:DropDownList ID="ddlForceComments" runat="server" />
<asp:DropDownList ID="ddlMultiUnitStaffTimer" runat="server" />
<asp:DropDownList ID="ddlSchema" runat="server" OnSelectedIndexChanged="ddlSchema_OnSelectedIndexChanged" AutoPostBack="true" />
<asp:DropDownList ID="ddlStation" runat="server" OnSelectedIndexChanged="ddlStation_OnSelectedIndexChanged" AutoPostBack="true" />
<asp:PlaceHolder ID="phErrorMessage" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phInfoNotSaved" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phStaffTimerAllUnitsEnabled" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phStaffTimerDisabled" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phStaffTimerEnabled" runat="server"></asp:PlaceHolder>
<asp:TextBox ID="pkId" runat="server" />
<asp:Repeater ID="repUsers" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:TextBox ID="tbCompanyName" runat="server" />
<asp:TextBox ID="tbMinFlex" runat="server" />
<asp:TextBox ID="tbOrgnr" runat="server" />
<asp:TextBox ID="tbWorkplaceAddress" runat="server" />
<asp:TextBox ID="tbWorkplaceCity" runat="server" />
<asp:TextBox ID="tbWorkplaceName" runat="server" />
<asp:TextBox ID="tbWorkplaceZipCode" runat="server" />
<asp:Button ID="btnEnableStaffTimer" runat="server" Text="btnEnableStaffTimer" OnClick="btnEnableStaffTimer_Click" />
<asp:Button ID="btnSaveInfo" runat="server" Text="btnSaveInfo" OnClick="btnSaveInfo_Click" />
