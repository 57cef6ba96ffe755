<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CtrlTemplateCrudList.ascx.cs" Inherits="ctrl_templates_CtrlTemplateCrudList" %>
<asp:Button ID="btnAdd" runat="server" Text="Lägg till ny" OnClick="btnAdd_Click" />
<asp:Button ID="btnUpdate" runat="server" Text="Spara" OnClick="btnUpdate_Click" />
<div id="divNewInfo" runat="server"></div>
<asp:HiddenField ID="hfId" runat="server" />
<asp:Label ID="lblErrorMsg" runat="server" />
<asp:Literal ID="litDisableBtnAdd" runat="server" />
<asp:Literal ID="litDisableBtnAdd2" runat="server" />
<asp:Literal ID="litDisableBtnChangeName" runat="server" />
<asp:Literal ID="litDisableBtnDelete" runat="server" />
<asp:PlaceHolder ID="phErrorMsg" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phMain" runat="server"></asp:PlaceHolder>
<asp:DropDownList ID="repCrudItems" runat="server" />
<asp:TextBox ID="tbNewItem" runat="server" />
<asp:Button ID="btnDelete" runat="server" Text="Ta bort" OnClick="btnDelete_Click" />
<asp:Button ID="btnChangeName" runat="server" Text="Byt namn" OnClick="btnChangeName_Click" />
