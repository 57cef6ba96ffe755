<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlContextMenuBookableItemSchema.ascx.cs" Inherits="ctrl_ContextMenu_ctrlContextMenuBookableItemSchema" %>

<div class="menu" id="divContextMenu">
    <ul>
        <li id="liBookDriver" runat="server" class="login">
            <a href="javascript:OpenBookDialog('<%# currentEvent.pkId %>');">
                <i class="fa fa-user context-icon"></i>
                <%# Resources.ctrlContextMenuBookableItemSchema.txtbookdriver %>
            </a>
        </li>
        <li id="liRemoveDriver" runat="server">
            <a class="license" href="javascript:OpenRemoveBookingDialog('<%# currentEvent.pkId %>');">
                <i class="fa fa-user-times context-icon"></i>
                <%# Resources.ctrlContextMenuBookableItemSchema.txtremovefromevent %>
            </a>
        </li>
        <li id="liSwitchDriver" runat="server" class="tabview">
            <a href="javascript:OpenBookDialog('<%# currentEvent.pkId %>');">
                <i class="fa fa-exchange context-icon"></i>
                <%# Resources.ctrlContextMenuBookableItemSchema.txtswitchdriver %>
            </a>
        </li>
        <li id="liBookSelf" runat="server" class="tabview">
            <a href="javascript:OpenBookAsSelfDialog('<%# currentEvent.pkId %>');">
                <i class="fa fa-hand-pointer-o context-icon"></i>
                <%# Resources.ctrlContextMenuBookableItemSchema.txtbookasself %>
            </a>
        </li>
        <li id="liInfoDriver" runat="server" class="list">
            <a href="javascript:OpenUserInfoDialog(<%# currentEvent.BookedToUserId %>);">
                <i class="fa fa-user-circle context-icon"></i>
                <%# Resources.ctrlContextMenuBookableItemSchema.txtdriverinfo%>
            </a>
        </li>
        <li id="liDriverEvents" runat="server" class="list">
            <a href="javascript:OpenUserEventDialog(<%# currentEvent.BookedToUserId %>);">
                <i class="fa fa-history context-icon"></i>
                <%# Resources.ctrlContextMenuBookableItemSchema.txtdrivershasevents%>
            </a>
        </li>
        <li id="liSendMsg" runat="server" class="tabview">
            <a href="javascript:OpenSendMsgDialog(<%# currentEvent.FkSchemaId %>,<%# currentEvent.BookedToUserId %>,<%# currentEvent.pkId %>);">
                <i class="fa fa-commenting context-icon"></i>
                <%# Resources.ctrlContextMenuBookableItemSchema.txtsendmessage %>
            </a>
        </li>
        <li id="liDelEvent" runat="server" class="delete">
            <a href="javascript:OpenDelEvent(<%# currentEvent.pkId %>);">
                <i class="fa fa-trash context-icon"></i>
                <%# Resources.ctrlContextMenuBookableItemSchema.txtdeleteevent %>
            </a>
        </li>
        <li id="liCreateEvent" runat="server" class="add">
            <div id="divEventTypeSelector" runat="server" visible="False">
                <i class="fa fa-plus-circle context-icon"></i>
                <%# Resources.ctrlContextMenuBookableItemSchema.txtaddevent %>
                <div class="divNewEvent">
                    <asp:Repeater ID="repEventType" runat="server">
                        <ItemTemplate>
                            <div id="divEventImage_<%# Eval("pkId") %>">
                                <a href="javascript:StartCreateEvent('<%# Eval("pkId") %>','<%# HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(Convert.ToString(Eval("Description"))).Replace("%", "\\u0025")) %>');">
                                    <img src="static/gfx/event/createEvent.ashx?id=<%# Eval("pkId") %>" class="lazy" />
                                </a>
                            </div>
                        </ItemTemplate>
                    </asp:Repeater>
                </div>
            </div>
        </li>
        <li id="liEditEvent" runat="server">
            <div class="im-menu__item2">
                <div class="im-mi2__icon"><i class="fa fa-pencil-square-o"></i></div>
                <div class="im-mi2__content">
                    <h5><%# Resources.ctrlContextMenuBookableItemSchema.txteditevent %>
                    </h5>
                    <div class="im-menu__item">
                        <input type="text" id="txtEditDescription1" style="width:90px;" value="<%# HttpUtility.HtmlEncode(currentEvent.Description) %>" class="formStyle" /></div>
                    <div class="im-menu__item">
                        <span><%# Resources.ctrlContextMenuBookableItemSchema.txteventcount%></span>
                        <select id="txtEditDescription2">
								<%= Ixnerix.BusinessLogic.Util.CreateIntegerOptionsListStr(currentEvent.Count, 1, 50)%>
				        </select>
                    </div>
                    <a id="btnUpdate" href="javascript:;" onclick="UpdateEventDescription(<%# currentEvent.pkId %>)" class="btn btn-success"><i class="fa fa-save"></i>
                    <%# Resources.ctrlContextMenuBookableItemSchema.txtsave %></a>
                </div>
            </div>
        </li>
    </ul>
</div>
