<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="validate_eSKD.aspx.cs" Inherits="Ajax_salary_eSKD_validate_eSKD" %>
<%@ Register TagPrefix="uc" TagName="ctrl_salary_eSKD_ctrlValidateeSKD" Src="~/ctrl/salary/eSKD/ctrlValidateeSKD.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<uc:ctrl_salary_eSKD_ctrlValidateeSKD ID="ctrlValidateeSKD" runat="server" />

</form>
</body>
</html>
