<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlSchemaType3.ascx.cs" Inherits="ctrl_schema_ctrlSchemaType3" %>
<%@ Register TagPrefix="uc" TagName="ctrl_ContextMenu_ctrlContextMenuRegularSchema" Src="~/ctrl/ContextMenu/ctrlContextMenuRegularSchema.ascx" %>
<%@ Import Namespace="Ixnerix.BusinessLogic" %>
<%@ Import Namespace="System.Linq" %>
<uc:ctrl_ContextMenu_ctrlContextMenuRegularSchema ID="ctrlContextMenuRegularSchema1" runat="server" />
<div id="divRadioSortOrder" runat="server"></div>
<asp:PlaceHolder ID="phAdvancedOptions" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phAdvancedOptionsDisabled" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phAdvancedSchemaTools" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phAutoStartGuide" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phAvailableEvents" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phAvailableEventsDisabled" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phContextSendMassMail" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phContextSendMassMailDisabled" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phContextWorkRequestDisabled" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phEconomics" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phEconomicsDisabled" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phFBScript" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phFullScreenModeDisabled" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phHoverCSS" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phNewEventTypeHelp" runat="server"><p>Det finns inga passmallar för schemat än: skapa en med Ny passmall under schemat.</p></asp:PlaceHolder>
<asp:PlaceHolder ID="phNoSchema" runat="server"><p>Det finns inget schema att visa.</p></asp:PlaceHolder>
<asp:PlaceHolder ID="phOtherSchemas" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phPrint" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phPrintDisabled" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phSchemaExist" runat="server">
<script type="text/javascript">
    var schemaProxy = '<%= ResolveUrl("~/MethodProxy/Schema2.aspx/") %>', schemaStart = '<%= StartDate.Replace("/", "-") %>', schemaId = '<%= CurrentSchema.pkId %>', schemaOwner = <%= IsOwnerOfSchema %>, schemaShowNeeds = false;
    var schemaUsers = [<% var schemaUserList = SchemaManager.Instance.ListUsersForSchema(CurrentSchema.pkId); if (schemaUserList != null) foreach (var su in schemaUserList) if (su.tblUsers.IsActive) { %>{ id: '<%= su.tblUsers.pkId %>', name: '<%= HttpUtility.JavaScriptStringEncode(su.tblUsers.FirstName + " " + su.tblUsers.LastName) %>' },<% } %>];
</script>
<script type="text/javascript" src="<%= ResolveUrl("~/static/js/ctrlSchemaType3/SchemaType1.aspx") %>"></script>
<p>
    Schema: <select id="schemaPicker" onchange="schemaPick(this.value)"><% foreach (var s in FullList) { %><option value="<%= s.pkId %>"<%= s.pkId == CurrentSchema.pkId ? " selected=\"selected\"" : "" %>><%= Server.HtmlEncode(s.name) %></option><% } %></select>
    <button type="button" onclick="schemaWeek(-7)">&laquo; Föregående vecka</button>
    <input type="date" id="schemaDate" onchange="schemaLoad()" />
    <button type="button" onclick="schemaWeek(7)">Nästa vecka &raquo;</button>
    <b id="schemaWeekNo"></b>
</p>
<div id="schemaStatus"></div>
<table id="schemaTable" class="schema-week"></table>
<%-- the menu of a day outside its shifts and the menu of a need (a shift of the needs row); CurrentEvent holds the day or the need --%>
<div class="contextMenu" id="divDayMenu"><ul>
    <li class="mark"><a href="javascript:schemaToggleDay();">Markera dag</a></li>
    <li style="display:<%= IsSchemaOwnerDisplayAbs() %>"><a href="javascript:OpenEventAbsenceOnEmpty();">Frånvaro</a></li>
    <li style="display:<%= IsSchemaOwnerDisplay() %>"><a href="javascript:OpenEventFreeDay();">Ledig dag</a></li>
    <li style="display:<%= IsRealSchemaOwnerDisplay() %>"><a href="javascript:OpenEventMessage();">Meddelande för dagen</a></li>
    <asp:PlaceHolder ID="phContextWorkRequest" runat="server"><li><a href="javascript:OpenJobRequest();">Skicka förfrågan</a></li></asp:PlaceHolder>
    <li style="display:<%= IsRealSchemaOwnerDisplay() %>"><a href="javascript:OpenCopyEventsToStaffNeeds();">Kopiera pass till behov</a></li>
</ul></div>
<div class="contextMenu" id="divNeedMenu"><ul>
    <% if (CanStaffNeedsQueue()) { %><li><a href="javascript:StaffNeedsQueueUser();">Anmäl intresse</a></li><% } %>
    <li style="display:<%= IsRealSchemaOwnerDisplay() %>"><a href="javascript:OpenNeedEventQueue();">Kö och bokning</a></li>
    <% if (ShowRequestButton) { %><li><a href="javascript:OpenJobRequest();">Skicka förfrågan</a></li><% } %>
</ul></div>
<asp:PlaceHolder ID="phStaffNeeds" runat="server"><script type="text/javascript">schemaShowNeeds = true;</script></asp:PlaceHolder>
<p><button type="button" onclick="OpenNewAction()">Ny händelse för markerade dagar</button> (klicka i en dag och välj Markera dag)</p>
<div id="schemaTemplates">Passmallar (klicka för att fylla i formuläret, dra till en dag för att lägga till passet):
<span id="schemaTemplateList"><asp:Repeater ID="repEventType" runat="server">
    <ItemTemplate><span <%# GetHotKeyForEventType((Ixnerix.DataAccessLayer.tblEventType)Container.DataItem) %> class="eventTemplate schema-event<%# HotkeyClass %>" style="display:inline-block;border-left-color:#<%# Eval("Color") %>" data-id="<%# Eval("pkId") %>" data-name="<%# Server.HtmlEncode((string)Eval("Name")) %>" data-start="<%# Eval("TimeStart", "{0:hh\\:mm}") %>" data-end="<%# Eval("TimeEnd", "{0:hh\\:mm}") %>" data-color="<%# Eval("Color") %>"><%# HttpUtility.HtmlEncode(Eval("Name")) %> <%# HttpUtility.HtmlEncode(Eval("DisplayDateLable")) %></span></ItemTemplate>
</asp:Repeater></span>
<button type="button" onclick="OpenCreateEventType()">Ny passmall</button>
</div>
<fieldset>
    <legend>Lägg till pass</legend>
    Användare: <select id="schemaUser"></select>
    Datum: <input type="date" id="schemaShiftDate" />
    Passtyp: <input type="text" id="schemaShiftName" />
    Från: <input type="time" id="schemaShiftStart" />
    Till: <input type="time" id="schemaShiftEnd" />
    <input type="hidden" id="schemaShiftColor" value="3366cc" />
    <button type="button" onclick="schemaAdd()">Lägg till pass</button>
</fieldset>
<asp:PlaceHolder ID="phContextAddUser" runat="server">
<p>Lägg till personal i schemat: <select id="schemaAddUser"><% foreach (var u in um.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "").Where(u => u.IsActive && !u.tblEmployeeGroup.isInternal)) { %><option value="<%= u.pkId %>"><%= Server.HtmlEncode(u.FullName) %></option><% } %></select>
    <button type="button" onclick="schemaAddToSchema()">Lägg till</button></p>
</asp:PlaceHolder>
<script type="text/javascript">schemaInit();</script>
</asp:PlaceHolder>
<asp:PlaceHolder ID="phToggleFullScreenMode" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phUserWishSchema" runat="server"></asp:PlaceHolder>
