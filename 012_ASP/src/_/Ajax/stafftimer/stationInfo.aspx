<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="stationInfo.aspx.cs" Inherits="Ajax_stafftimer_stationInfo" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:TextBox ID="tbCompanyName" runat="server" />
<asp:TextBox ID="tbOrgnr" runat="server" />
<asp:TextBox ID="tbWorkplaceAddress" runat="server" />
<asp:TextBox ID="tbWorkplaceName" runat="server" />

</form>
</body>
</html>
