<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_MoveEventToSchema.aspx.cs" Inherits="Ajax_V2_MoveEventToSchema" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Flytta pass till annat schema</title>
<script type="text/javascript" src="/static/js/js.aspx"></script>
<link rel="stylesheet" href="/static/css/css.aspx" />
</head>
<body>
<form id="form1" runat="server">
<p><%= EventName %></p>
<p>Flytta från <b><%= HttpUtility.HtmlEncode(SchemaName) %></b> till: <asp:DropDownList ID="schemaDropDownList" runat="server"></asp:DropDownList></p>
<div id="moveStatus" class="statusMsg"></div>
<button type="button" onclick="MoveEventToSchema()">Flytta</button>
<button type="button" onclick="parent.CloseDialog()">Avbryt</button>
<script type="text/javascript">
    function MoveEventToSchema() {
        PageMethod('/MethodProxy/Schema2.aspx/SwitchEventToSchema', { eventId: '<%= HttpUtility.JavaScriptStringEncode(Request.QueryString["eid"]) %>', schemaId: $('#<%= schemaDropDownList.ClientID %>').val() }, function (r) {
            if (r == 'ok') parent.CloseDialog(true);
            else $('#moveStatus').html('<span class="error"></span>').find('span').text(r);
        });
    }
</script>
</form>
</body>
</html>
