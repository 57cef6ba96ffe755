<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlReportStatistics.ascx.cs" Inherits="ctrl_tidrapport_ctrlReportStatistics" %>
<%@ Register TagPrefix="uc" TagName="ctrl_ctrlListReportedTimes" Src="~/ctrl/ctrlListReportedTimes.ascx" %>
<uc:ctrl_ctrlListReportedTimes ID="ctrlListReportedTimes" runat="server" />
<asp:PlaceHolder ID="phEmptyList" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phHasDates" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phHasNoDates" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phInvalidDate" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phListLoaded" runat="server"></asp:PlaceHolder>
<asp:TextBox ID="tbDateEnd" runat="server" />
<asp:TextBox ID="tbDateStart" runat="server" />
