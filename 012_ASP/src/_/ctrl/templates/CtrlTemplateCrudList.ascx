<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CtrlTemplateCrudList.ascx.cs" Inherits="ctrl_templates_CtrlTemplateCrudList" %>
<asp:Button ID="btnAdd" runat="server" Text="btnAdd" OnClick="btnAdd_Click" />
<asp:Button ID="btnUpdate" runat="server" Text="btnUpdate" OnClick="btnUpdate_Click" />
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
<asp:Button ID="btnDelete" runat="server" Text="btnDelete" OnClick="btnDelete_Click" />
<asp:Button ID="btnChangeName" runat="server" Text="btnChangeName" OnClick="btnChangeName_Click" />
