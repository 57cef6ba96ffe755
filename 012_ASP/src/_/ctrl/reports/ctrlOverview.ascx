<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlOverview.ascx.cs" Inherits="ctrl_reports_ctrlOverview" %>
<h1>Omsättning vecka <%= GlobalFunctions.getISOWeek(DMonday) %> (<%= DMonday.ToString("yyyy-MM-dd") %>)</h1>
<div class="weekNav"><%= GetPrev7Days() %> <%= GetNext7Days() %></div>
<asp:PlaceHolder ID="phFullAccess" runat="server">
<table class="list turnover">
<tr><th>Ekonomisk grupp / schema</th><th>Mån</th><th>Tis</th><th>Ons</th><th>Tor</th><th>Fre</th><th>Lör</th><th>Sön</th></tr>
<asp:Repeater ID="redStation" runat="server">
    <ItemTemplate><tr class="unit"><td colspan="8"><%# SetCurrentUnitId((string)Eval("pkId")) %><b><%# HttpUtility.HtmlEncode(Eval("name")) %></b></td></tr>
    <asp:Repeater ID="repSchemas" runat="server" DataSource='<%# GetSchemaFromUnitId((string)Eval("pkId")) %>'><ItemTemplate><tr class="schema"><td><%# GetCurrentWeekTurnoverBySchemaId((string)Eval("pkId"), CurrentUnitId) %><%# HttpUtility.HtmlEncode(Eval("name")) %></td><td><input type="text" name="tbTurnover_1_<%# Eval("pkId") %>|<%# CurrentUnitId %>" value="<%# CurrentWeekTurnover.turnoverMonday %>" /></td><td><input type="text" name="tbTurnover_2_<%# Eval("pkId") %>|<%# CurrentUnitId %>" value="<%# CurrentWeekTurnover.turnoverTuesday %>" /></td><td><input type="text" name="tbTurnover_3_<%# Eval("pkId") %>|<%# CurrentUnitId %>" value="<%# CurrentWeekTurnover.turnoverWednesday %>" /></td><td><input type="text" name="tbTurnover_4_<%# Eval("pkId") %>|<%# CurrentUnitId %>" value="<%# CurrentWeekTurnover.turnoverThursday %>" /></td><td><input type="text" name="tbTurnover_5_<%# Eval("pkId") %>|<%# CurrentUnitId %>" value="<%# CurrentWeekTurnover.turnoverFriday %>" /></td><td><input type="text" name="tbTurnover_6_<%# Eval("pkId") %>|<%# CurrentUnitId %>" value="<%# CurrentWeekTurnover.turnoverSaturday %>" /></td><td><input type="text" name="tbTurnover_0_<%# Eval("pkId") %>|<%# CurrentUnitId %>" value="<%# CurrentWeekTurnover.turnoverSunday %>" /></td></tr></ItemTemplate></asp:Repeater>
    </ItemTemplate>
</asp:Repeater>
<tr class="sum"><td>Summa</td><td><%= SumMonday %></td><td><%= SumTuesday %></td><td><%= SumWednesday %></td><td><%= SumThursday %></td><td><%= SumFriday %></td><td><%= SumSaturday %></td><td><%= SumSunday %></td></tr>
</table>
<asp:Button ID="tbSaveTurnoverYesterday" runat="server" Text="Spara" OnClick="tbSaveTurnoverYesterday_Click" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="phNoAccess" runat="server"><p>Du har inte behörighet att se omsättningen för något schema.</p></asp:PlaceHolder>
