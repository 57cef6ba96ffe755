<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_EventAttestHistory.aspx.cs" Inherits="Ajax_V2_EventAttestHistory" %>
<%@ Import Namespace="Ixnerix.DataAccessLayer" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Repeater ID="repAttestedHistory" runat="server">
    <HeaderTemplate><table class="list"><tr><th>Ändrad</th><th>Start</th><th>Slut</th><th>Attesterad av</th></tr></HeaderTemplate><ItemTemplate><tr><td><%# GetModifiedDate((tblAttestedTimesHist)Container.DataItem) %></td><td><%# GetAttestedStart((tblAttestedTimesHist)Container.DataItem) %></td><td><%# GetAttestedEnd((tblAttestedTimesHist)Container.DataItem) %></td><td><%# GetAttester((tblAttestedTimesHist)Container.DataItem) %></td></tr></ItemTemplate><FooterTemplate></table></FooterTemplate>
</asp:Repeater>
</form>
</body>
</html>
