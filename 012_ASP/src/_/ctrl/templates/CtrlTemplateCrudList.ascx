<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CtrlTemplateCrudList.ascx.cs" Inherits="ctrl_templates_CtrlTemplateCrudList" %>
<asp:PlaceHolder ID="phErrorMsg" runat="server" Visible="false"><p class="error"><asp:Label ID="lblErrorMsg" runat="server" /></p></asp:PlaceHolder>
<asp:HiddenField ID="hfId" runat="server" />
<p>
    <%= TitleLeft %> <asp:DropDownList ID="repCrudItems" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlRepCrudItems_selectedIndexChanged" />
    <asp:Button ID="btnUpdate" runat="server" Text="Spara" OnClick="btnUpdate_Click" />
    <asp:Button ID="btnDelete" runat="server" Text="Ta bort" OnClick="btnDelete_Click" />
</p>
<p>
    Namn: <asp:TextBox ID="tbNewItem" runat="server" />
    <span id="divNewInfo" runat="server"><asp:Button ID="btnAdd" runat="server" Text="Lägg till ny" OnClick="btnAdd_Click" /></span>
    <asp:Button ID="btnChangeName" runat="server" Text="Byt namn" OnClick="btnChangeName_Click" />
</p>
<asp:Literal ID="litDisableBtnAdd" runat="server" Visible="false" /><asp:Literal ID="litDisableBtnAdd2" runat="server" Visible="false" />
<asp:Literal ID="litDisableBtnChangeName" runat="server" Visible="false" /><asp:Literal ID="litDisableBtnDelete" runat="server" Visible="false" />
<script type="text/javascript">
    // the code's disabled='disabled' of delete and rename while nothing is chosen; delete asks first
    document.getElementById('<%= btnDelete.ClientID %>').disabled = '<%= HttpUtility.JavaScriptStringEncode(DisableBtnDelete) %>' != '';
    document.getElementById('<%= btnChangeName.ClientID %>').disabled = '<%= HttpUtility.JavaScriptStringEncode(DisableBtnChangeName) %>' != '';
    document.getElementById('<%= btnDelete.ClientID %>').onclick = function () { return confirm('<%= HttpUtility.JavaScriptStringEncode(DeleteText) %>?'); };
</script>
<asp:PlaceHolder ID="phMain" runat="server"></asp:PlaceHolder>
