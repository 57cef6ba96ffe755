<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrl_schema_ctrlEventSelectList.ascx.cs" Inherits="ctrl_schema_ctrlEventSelectList" %>
<asp:PlaceHolder ID="phEmptyList" runat="server"><p>Det finns inga passmallar.</p></asp:PlaceHolder>
<asp:PlaceHolder ID="phCheckboxAll" runat="server"><label><input type="checkbox" onclick="$('.eventSelect').prop('checked', this.checked)" /> Markera alla</label><br /></asp:PlaceHolder>
<asp:Repeater ID="eventData" runat="server">
    <ItemTemplate><label class="<%# CheckIfOddOrEven(Container.ItemIndex) %>"><input type="checkbox" class="eventSelect" value="<%# Eval("pkId") %>" /> <%# HttpUtility.HtmlEncode(Eval("DisplayDateLableAndName")) %></label><br /></ItemTemplate>
</asp:Repeater>
