<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_UnionDealUpdate.aspx.cs" Inherits="Ajax_UnionDealUpdate" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
<asp:DropDownList ID="ddlCompanyUnionDeal" runat="server"></asp:DropDownList>
<script type="text/javascript">
function UpdateUnionDealForCompany(fkUnionDealId, ok, fail) { PageMethods.UpdateUnionDealForCompany(fkUnionDealId, ok, fail); }
</script>
</form>
</body>
</html>
