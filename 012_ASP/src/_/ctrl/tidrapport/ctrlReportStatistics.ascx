<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlReportStatistics.ascx.cs" Inherits="ctrl_tidrapport_ctrlReportStatistics" %>
<%@ Register TagPrefix="uc" TagName="ctrl_ctrlListReportedTimes" Src="~/ctrl/ctrlListReportedTimes.ascx" %>
<h1>Rapporterad tid</h1>
<div class="reportFilter">
    Period <asp:TextBox ID="tbDateStart" runat="server" CssClass="date" /> - <asp:TextBox ID="tbDateEnd" runat="server" CssClass="date" />
    <input type="button" value="Visa" onclick="location.href = location.pathname + '?start=' + encodeURIComponent($('#<%= tbDateStart.ClientID %>').val()) + '&end=' + encodeURIComponent($('#<%= tbDateEnd.ClientID %>').val())" />
</div>
<asp:PlaceHolder ID="phInvalidDate" runat="server" Visible="false"><p class="warning">Ogiltigt datum.</p></asp:PlaceHolder>
<asp:PlaceHolder ID="phEmptyList" runat="server" Visible="false"><asp:PlaceHolder ID="phHasNoDates" runat="server"><p>Välj period och tryck på Visa.</p></asp:PlaceHolder></asp:PlaceHolder>
<asp:PlaceHolder ID="phHasDates" runat="server" Visible="false"><asp:PlaceHolder ID="phListLoaded" runat="server">
<uc:ctrl_ctrlListReportedTimes ID="ctrlListReportedTimes" runat="server" />
</asp:PlaceHolder></asp:PlaceHolder>
