<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="_Default.aspx.cs" Inherits="MELVALIN.Site.Admin2._Default" %>
<%@ Register Src="Ctrl/ctrlAdminTree.ascx" TagName="ctrlAdminTree" TagPrefix="uc1" %>
<%@ Register Src="Ctrl/ctrlLogin.ascx" TagName="ctrlLogin" TagPrefix="uc2" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">

<html xmlns="http://www.w3.org/1999/xhtml" >
<head runat="server">
    <title>Untitled Page</title>
</head>
<body>
    
    <form id="form1" runat="server">
    <div>
        <uc1:ctrlAdminTree ID="ctrlAdminTree1" runat="server" />
        <uc2:ctrlLogin ID="ctrlLogin1" runat="server" />
    </div>
    </form>
</body>
</html>
