<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlSchemaType1.ascx.cs" Inherits="ctrl_schema_ctrlSchemaType1" %>
<%@ Register TagPrefix="uc" TagName="ctrl_schema_ctrlSchemaRulesDispaly" Src="~/ctrl/schema/ctrlSchemaRulesDispaly.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlAddUserDialog" Src="~/ctrl/inner/ctrlAddUserDialog.ascx" %>
<div class="schemaType1" data-postback="<%= UniqueID %>">
<asp:HiddenField ID="hbCurrentRow" runat="server" />
<asp:HiddenField ID="hbCurrentEventId" runat="server" />
<asp:HiddenField ID="hbCurrentUserId" runat="server" />
<asp:HiddenField ID="hbCurrentEventSwapId" runat="server" />
<asp:HiddenField ID="hbCurrentUserDate" runat="server" />
<script type="text/javascript">function DialogChanged() { location.href = location.href; }</script>

<%-- menu of a cell or a shift (Behovsschema, rullande schema): a template onto the cell, or the shift removed --%>
<div class="contextMenu" id="divContextMenuStaffNeedCreate"><ul>
<asp:Repeater ID="repEventType" runat="server">
    <ItemTemplate><li class="withoutEvent"><a href="#" onclick="return ctrlSchemaType1Post('addEvent:<%# Eval("pkId") %>')"><%# HttpUtility.HtmlEncode(Eval("DisplayDateLableAndName")) %></a></li></ItemTemplate>
</asp:Repeater>
    <li class="withEvent"><a href="#" onclick="return ctrlSchemaType1Post('removeEvent:' + ctrlSchemaType1Field('hbCurrentEventId'))">Ta bort pass</a></li>
    <li id="liInfoEditEvent" runat="server" visible="false"></li><li id="liMoveEvent" runat="server" visible="false"></li>
    <li id="liAbsenseEvent1" runat="server" visible="false"></li><li id="liAbsenseEvent2" runat="server" visible="false"></li>
</ul></div>
<%-- menus of the wish schedule's first row (onskeschema) --%>
<div class="contextMenu" id="divContextMenyUserAvaliable"><ul>
    <li id="liAddIsAvaliable" runat="server"><a href="#" onclick="return ctrlSchemaType1Wish(8)">Jag vill arbeta</a></li>
    <li id="liAddIsNotAvaliable" runat="server"><a href="#" onclick="return ctrlSchemaType1Wish(7)">Jag vill inte arbeta</a></li>
    <li id="liAddHolidayRequest" runat="server"><a href="#" onclick="return ctrlSchemaType1Wish(6)">Önskad semester</a></li>
</ul></div>
<div class="contextMenu" id="divContextMenyUserAvaliableFull"><ul>
    <li id="liInfoEditAvaliability" runat="server"><a href="#" onclick="return ctrlSchemaType1Wish('')">Ändra önskemål</a></li>
    <li><a href="#" onclick="return ctrlSchemaType1Post('removeEvent:' + ctrlSchemaType1Field('hbCurrentEventId'))">Ta bort önskemål</a></li>
</ul></div>
<%-- menu of a user's row --%>
<div class="contextMenu" id="divContextMenuUser"><ul>
    <asp:PlaceHolder ID="phInfoUser" runat="server" Visible="false"><li><a href="#" onclick="return ctrlSchemaType1User('info')">Kontaktuppgifter</a></li></asp:PlaceHolder>
    <asp:PlaceHolder ID="phEditUser" runat="server" Visible="false"><li><a href="#" onclick="return ctrlSchemaType1User('edit')">Ändra personal</a></li></asp:PlaceHolder>
    <asp:PlaceHolder ID="phSwapImg" runat="server" Visible="false"><li><a href="#" onclick="return ctrlSchemaType1User('4')">Byt personal på raden</a></li></asp:PlaceHolder>
    <asp:PlaceHolder ID="phSwapImgAll" runat="server" Visible="false"><li><a href="#" onclick="return ctrlSchemaType1User('5')">Byt personal på alla kommande pass</a></li></asp:PlaceHolder>
    <asp:PlaceHolder ID="phRemoveUser" runat="server" Visible="false"><li><a href="#" onclick="return ctrlSchemaType1User('false')">Ta bort raden</a></li></asp:PlaceHolder>
    <asp:PlaceHolder ID="phRemoveUserAll" runat="server" Visible="false"><li><a href="#" onclick="return ctrlSchemaType1User('true')">Ta bort alla kommande pass</a></li></asp:PlaceHolder>
</ul></div>

<asp:Panel ID="pnlSchema" runat="server">
<div>
    <b><%= HttpUtility.HtmlEncode(SchemaName) %></b> <%= GetSchemadateLabel() %> <%= GetPrevWeek() %> <%= GetNextWeek() %>
    <div id="divAddUser" runat="server"><a href="#" onclick="$(this).next().toggle(); return false;">Lägg till personal</a><div style="display:none"><uc:ctrl_inner_ctrlAddUserDialog ID="ctrlAddUserDialog1" runat="server" /></div></div>
    <div id="divJobRequest" runat="server"><a href="#" onclick="OpenDialog('Ajax/SendJobbRequest.aspx?d=<%= CurrentDate.ToString("yyyy-MM-dd") %>', 'Skicka förfrågan', 640, 520); return false;">Skicka förfrågan</a></div>
    <div id="divPrint" runat="server"><a href="#" onclick="window.print(); return false;">Skriv ut</a></div>
    <div id="divShowComments" runat="server"></div>
    <div id="divShowAvailable" runat="server"><a href="#" onclick="return ctrlSchemaType1Post('toggleAvaliableSchema:true')">Visa önskeschema</a></div>
    <div id="divHideAvailable" runat="server"><a href="#" onclick="return ctrlSchemaType1Post('toggleAvaliableSchema:false')">Dölj önskeschema</a></div>
    <div id="divShowAckTimes" runat="server"><a href="#" onclick="return ctrlSchemaType1Post('toggleAckTimes:true')">Visa arbetad tid</a></div>
    <div id="divHideAckTimes" runat="server"><a href="#" onclick="return ctrlSchemaType1Post('toggleAckTimes:false')">Dölj arbetad tid</a></div>
    <div id="divStaffNeeds" runat="server"></div>
    <div id="divSortUsers" runat="server">Sortera: <asp:DropDownList ID="ddlUserSortOrder" runat="server" OnSelectedIndexChanged="ddlUserSortOrder_SelectedIndexChanged" AutoPostBack="true"><asp:ListItem Value="0">Namn</asp:ListItem><asp:ListItem Value="1">Personalgrupp</asp:ListItem></asp:DropDownList></div>
</div>
<asp:PlaceHolder ID="phInformAboutUserWish" runat="server" Visible="false"><p>Klicka på en dag i raden Önskeschema för att lägga till en önskan. Ett önskemål är ingen bokning.</p></asp:PlaceHolder>
<asp:PlaceHolder ID="phStaffNeedsInfo" runat="server" Visible="false"><p>Klicka på en dag för att lägga till ett behov från passmallarna, och spara sedan.</p></asp:PlaceHolder>
<asp:Panel ID="pnlAvaliabilityInfo" runat="server"></asp:Panel>
<table class="schema-week <%= TblCalendarCSS %>">
    <tr><th></th><% for (int i = 0; i < 7; i++) { %><th class="<%= TdSchemaHeaderCss(i) %>"><%= CurrentDate.AddDays(i).ToString("dddd") %> <%= GetSchemaDayLabel(i) %></th><% } %><th>Tid</th></tr>
<asp:Repeater ID="repSchemaUsers" runat="server">
    <ItemTemplate><tr class="<%# IsUserClass((string)Eval("pkId")) %> <%# rollingCSSClass %>"><%# SetRenderUserId((string)Eval("pkId")) %><%# GetRowEventIds() %>
        <td><span <%# GetUserMenuStyle() %>><a href="#" onclick="return openUserMenu(this, '<%# Eval("pkId") %>', <%# RowCount %>, '<%# RowEventIds %>')"><%# HttpUtility.HtmlEncode(GetUserName((string)Eval("FullName"))) %></a></span>
            <%# displayUserBtnUserMove ? "<a href=\"#\" onclick=\"return ctrlSchemaType1Post('moveUserUp:" + Eval("pkId") + "')\">Upp</a> <a href=\"#\" onclick=\"return ctrlSchemaType1Post('moveUserDown:" + Eval("pkId") + "')\">Ned</a>" : "" %>
            <%# GetAvalibleStatusTitle() %></td>
        <asp:Repeater runat="server" DataSource='<%# DayList %>'>
            <ItemTemplate><td><%# GetAvalibleStatus() %>
                <asp:Repeater runat="server" DataSource='<%# InnerEvents(Container.DataItem, GetWeekSchemaStatus()) %>'>
                    <ItemTemplate><%# GetEventFromUserIdAndDate() %><div class="schema-cell<%# GetEventDescriptionCssClass() %>" data-row="<%# RowCount %>" title="<%# HttpUtility.HtmlAttributeEncode(GetEventDescription()) %>" onclick="<%# GetContextMenu(ctrl_schema_ctrlSchemaType1.ContextMenuType.DefaultSchema) %>"><%# GetBgImage() %></div></ItemTemplate>
                </asp:Repeater>
            </td></ItemTemplate>
        </asp:Repeater>
        <td><%# GetTotalHoursByUserId() %><%# GetWorkHoursByUserId("") %></td></tr></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repSchemaWork" runat="server">
    <ItemTemplate><tr class="staffNeeds" style="<%# ShowStaffNeeds %>"><%# SetRenderUserId((string)Eval("pkId")) %>
        <td>Behov</td>
        <asp:Repeater runat="server" DataSource='<%# DayList %>'>
            <ItemTemplate><td>
                <asp:Repeater runat="server" DataSource='<%# InnerEvents(Container.DataItem) %>'>
                    <ItemTemplate><%# GetEventFromUserIdAndDate() %><div class="schema-cell" data-row="<%# RowCount %>" onclick="<%# GetContextMenu(ctrl_schema_ctrlSchemaType1.ContextMenuType.StaffNeeds) %>"><%# GetBgImage() %></div></ItemTemplate>
                </asp:Repeater>
            </td></ItemTemplate>
        </asp:Repeater>
        <td></td></tr></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repSchemaRequests" runat="server">
    <ItemTemplate><tr class="jobRequests"><%# SetRenderUserId((string)Eval("pkId")) %>
        <td><%# HttpUtility.HtmlEncode(Eval("FirstName")) %></td>
        <asp:Repeater runat="server" DataSource='<%# DayList %>'>
            <ItemTemplate><td>
                <asp:Repeater runat="server" DataSource='<%# JobRequestList(Container.DataItem) %>'>
                    <ItemTemplate><%# GetEventFromUserIdAndDate() %><div class="schema-cell" data-row="<%# RowCount %>" onclick="<%# GetContextMenu(ctrl_schema_ctrlSchemaType1.ContextMenuType.JobRequest) %>"><%# GetBgImage() %></div></ItemTemplate>
                </asp:Repeater>
            </td></ItemTemplate>
        </asp:Repeater>
        <td></td></tr></ItemTemplate>
</asp:Repeater>
</table>
<asp:Panel ID="pnlEmptySchema" runat="server"><p><%= GetEmptySchemaMsg() %></p></asp:Panel>
<asp:Panel ID="pnlCost" runat="server"><uc:ctrl_schema_ctrlSchemaRulesDispaly ID="ctrlSchemaRulesDispaly1" runat="server" /></asp:Panel>
<asp:PlaceHolder ID="pnlRollingExtraWeek" runat="server" Visible="false"></asp:PlaceHolder>
</asp:Panel>
</div>
