<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrl_schema_ctrlSchemaBuilder.ascx.cs" Inherits="ctrl_schema_ctrlSchemaBuilder" %>
<%@ Register TagPrefix="uc" TagName="ctrl_schema_ctrlSchemaType1" Src="~/ctrl/schema/ctrlSchemaType1.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_templates_CtrlTemplateCrudList" Src="~/ctrl/templates/CtrlTemplateCrudList.ascx" %>
<h2>Rullande schema</h2>
<uc:ctrl_templates_CtrlTemplateCrudList ID="CtrlTemplateCrudList1" runat="server" />
<asp:HiddenField ID="hfSchemaRepId" runat="server" />
<asp:TextBox ID="tbName" runat="server" Visible="false" /><asp:CheckBox ID="cbActive" runat="server" Visible="false" />
<p>
    Startdatum <input type="date" name="from" value="<%= fromDate %>" />
    Slutdatum <input type="date" name="to" value="<%= toDate %>" />
    Visa <asp:DropDownList ID="ddlWeekViewType" runat="server" OnSelectedIndexChanged="ddlWeekViewType_SelectedIndexChanged" AutoPostBack="true"><asp:ListItem Value="1">startveckan</asp:ListItem><asp:ListItem Value="0">aktuell vecka</asp:ListItem></asp:DropDownList>
</p>
<asp:PlaceHolder ID="phDisableDate" runat="server" Visible="false">
<p>
    <input type="button" value="Ändra startdatum" onclick="__doPostBack('<%= UniqueID %>', 'changeStart:' + document.getElementsByName('from')[0].value)" />
    <input type="button" value="Ändra slutdatum" onclick="__doPostBack('<%= UniqueID %>', 'changeStop:' + document.getElementsByName('to')[0].value)" />
    <input type="button" value="Återställ schemat" onclick="if (confirm('Vill du återställa schemat?')) __doPostBack('<%= UniqueID %>', 'reset:1')" />
</p>
</asp:PlaceHolder>
<asp:PlaceHolder ID="phRollByOne" runat="server" Visible="false"><p><a href="#" onclick="OpenDialog('Ajax/UserListRollByOne.aspx', 'Rulla en person', 400, 480); return false;">Rulla en person</a><%= CurrentWeekLabel() %></p></asp:PlaceHolder>
<uc:ctrl_schema_ctrlSchemaType1 ID="ctrlSchemaType11" runat="server" />
<asp:PlaceHolder ID="phRollOutResults" runat="server" Visible="false"><ul class="statusMsg"><%= rollOutInfoString %></ul></asp:PlaceHolder>
