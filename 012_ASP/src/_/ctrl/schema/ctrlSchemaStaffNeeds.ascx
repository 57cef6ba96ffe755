<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlSchemaStaffNeeds.ascx.cs" Inherits="ctrl_schema_ctrlSchemaStaffNeeds" %>
<%@ Register TagPrefix="uc" TagName="ctrl_schema_ctrlSchemaType1" Src="~/ctrl/schema/ctrlSchemaType1.ascx" %>
<uc:ctrl_schema_ctrlSchemaType1 ID="ctrlSchemaType11" runat="server" />
<asp:Button ID="btnUpdate" runat="server" Text="btnUpdate" OnClick="btnUpdate_Click" />
<asp:Button ID="addUser" runat="server" Text="addUser" OnClick="addUser_Click" />
