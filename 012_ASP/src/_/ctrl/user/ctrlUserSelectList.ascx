<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlUserSelectList.ascx.cs" Inherits="ctrl_user_ctrlUserSelectList" %>
<div class="userSelectList" id="<%= ClientID %>">
<asp:HiddenField ID="hfctrlUserSelectUserIds" runat="server" />
<asp:PlaceHolder ID="phCheckboxAll" runat="server"><label><input type="checkbox" class="cbAllToAdd" /> Markera alla</label></asp:PlaceHolder>
<asp:PlaceHolder ID="phEmptyList" runat="server"><p>Det finns ingen personal att välja.</p></asp:PlaceHolder>
<asp:Repeater ID="repGroups" runat="server">
    <ItemTemplate><%# GetTitle((string)Eval("pkId"), (string)Eval("name")) %>
        <asp:Repeater runat="server" DataSource='<%# GetUserList((string)Eval("pkId")) %>'>
            <ItemTemplate><div><label><input type="checkbox" class="cbUserToAdd" value="<%# Eval("pkId") %>" group="grp_<%# HttpUtility.HtmlAttributeEncode((string)Eval("FkEmployeeGroup")) %>" <%# Checked((string)Eval("pkId")) %> /> <%# HttpUtility.HtmlEncode(GetUserInfo((Ixnerix.DataAccessLayer.tblUsers)Container.DataItem)) %></label></div></ItemTemplate>
        </asp:Repeater>
    </ItemTemplate>
</asp:Repeater>
</div>
<script type="text/javascript">
    // The ticked users' ids, comma-joined, into the hidden field that the code reads (CheckedUsers) and a host's script posts.
    (function (list) {
        var hf = document.getElementById('<%= hfctrlUserSelectUserIds.ClientID %>');
        function boxes(sel) { return list.querySelectorAll(sel); }
        function store() {
            var ids = [];
            for (var i = 0, b = boxes('.cbUserToAdd'); i < b.length; i++) if (b[i].checked) ids.push(b[i].value);
            hf.value = ids.join(',');
        }
        list.onchange = function (e) {
            var t = e.target;
            if (t.className.indexOf('cbGroupToAdd') > -1 || t.className.indexOf('cbAllToAdd') > -1)
                for (var i = 0, b = boxes(t.className.indexOf('cbAllToAdd') > -1 ? 'input[type=checkbox]' : '.cbUserToAdd[group="' + t.getAttribute('group') + '"]'); i < b.length; i++) b[i].checked = t.checked;
            store();
        };
    })(document.getElementById('<%= ClientID %>'));
</script>
