<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ManageTimeOffRequest.aspx.cs" Inherits="Ajax_ManageTimeOffRequest" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
<asp:PlaceHolder ID="phSwapEventByUser" runat="server">
    <p><%= Request.QueryString["a"] == "1" ? "Vill du neka passbytet?" : "Vill du godkänna passbytet?" %></p>
    <input type="button" value="<%= Request.QueryString["a"] == "1" ? "Neka" : "Godkänn" %>" onclick="this.disabled = true; AllowSwapRequest(rCode, answer, showResult, showResult);" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="phTimeOff" runat="server">
    <p><%= Request.QueryString["a"] == "1" ? "Vill du neka avbokningen?" : "Vill du godkänna avbokningen?" %></p>
    <input type="button" value="<%= Request.QueryString["a"] == "1" ? "Neka" : "Godkänn" %>" onclick="this.disabled = true; AllowTimeOffByRequest(rCode, answer, showResult, showResult);" />
</asp:PlaceHolder>
<div id="divResult"></div>
<script type="text/javascript">
// the request's code and the answer: "0" grants, "1" denies (AllowSwapRequest's deny, AllowTimeOffByRequest's allow)
var rCode = '<%= HttpUtility.JavaScriptStringEncode(Request.QueryString["rCode"]) %>', answer = '<%= Request.QueryString["a"] == "1" ? "1" : "0" %>';
function showResult(result) { document.getElementById('divResult').innerHTML = typeof result === 'string' ? result : result.get_message(); }
function AllowSwapRequest(rCode, deny, ok, fail) { PageMethods.AllowSwapRequest(rCode, deny, ok, fail); }
function AllowTimeOffByRequest(rCode, allow, ok, fail) { PageMethods.AllowTimeOffByRequest(rCode, allow, ok, fail); }
</script>
</form>
</body>
</html>
