<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlSalary.ascx.cs" Inherits="ctrl_reports_ctrlSalary" %>
<%@ Import Namespace="Ixnerix.DataAccessLayer" %>
<h1>Lön och export</h1>
<div class="reportFilter">
    Period <asp:TextBox ID="tbDateStart" runat="server" CssClass="date" /> - <asp:TextBox ID="tbDateEnd" runat="server" CssClass="date" />
    Sortera på <asp:DropDownList ID="ddlOrderBy" runat="server" OnSelectedIndexChanged="ddlOrderBy_SelectedIndexChanged" AutoPostBack="true">
        <asp:ListItem Value="0" Text="Anställd" />
        <asp:ListItem Value="1" Text="Arbetsställe" />
    </asp:DropDownList>
    <input type="button" value="Visa" onclick="<%= Page.ClientScript.GetPostBackEventReference(this, "setDate:1") %>" />
    <asp:Button ID="btnGetExcel" runat="server" Text="Hämta underlag" OnClick="btnGetExcel_Click" />
</div>
<asp:PlaceHolder ID="phNewDataWarning" runat="server" Visible="false"><p class="warning">Lön och export visar tid till och med 2010-12-31, använd Lönerapport för senare perioder.</p></asp:PlaceHolder>
<div class="reportExport">
    <asp:PlaceHolder ID="phPaXmlBtn" runat="server"><a href="Export/XMLexport2.aspx?from=<%= GetFromDate() %>&amp;to=<%= GetToDate() %>&amp;sys=paxml&amp;uid=0&amp;sid=-1">Exportera till PAXml</a></asp:PlaceHolder>
    <asp:PlaceHolder ID="phVismaBtn" runat="server"><a href="Export/XMLexport2.aspx?from=<%= GetFromDate() %>&amp;to=<%= GetToDate() %>&amp;sys=visma&amp;uid=0&amp;sid=-1">Exportera till Visma</a></asp:PlaceHolder>
</div>
<asp:Repeater ID="repGroups" runat="server">
    <ItemTemplate><h3><%# GetTitleIcon() %> <%# HttpUtility.HtmlEncode(GetTitle((string)Eval("pkId"), (string)Eval("name"))) %></h3>
    <table class="list">
    <tr><th>Namn</th><th>Timmar</th><asp:Repeater ID="repObHead" runat="server" DataSource='<%# RuleListAll %>'><ItemTemplate><th><%# HttpUtility.HtmlEncode(Eval("Name")) %></th></ItemTemplate></asp:Repeater><th>Frånvaro</th><th>Totalt</th><th>Ack. årstid</th><th>Ack. schema</th></tr>
    <asp:Repeater ID="repUsers" runat="server" DataSource='<%# GetUserList((string)Eval("pkId")) %>'><ItemTemplate><tr><td><%# GetTime((string)Eval("pkId"), (string)Eval("FullName")) %><%# HttpUtility.HtmlEncode(Eval("FullName")) %></td><td><%# TotalHours.ToString("0.##") %></td><asp:Repeater ID="repOb" runat="server" DataSource='<%# RuleListAll %>'><ItemTemplate><td><%# GetOBValue((string)Eval("Name")) %></td></ItemTemplate></asp:Repeater><td><%# TotalAbsence.ToString("0.##") %></td><td><%# TotalTotalHours.ToString("0.##") %></td><td><%# TotalYearWorkHour((string)Eval("pkId")).ToString("0.##") %></td><td><%# TotalScheduledYearWorkHour((string)Eval("pkId")).ToString("0.##") %></td></tr></ItemTemplate></asp:Repeater>
    </table></ItemTemplate>
</asp:Repeater>
