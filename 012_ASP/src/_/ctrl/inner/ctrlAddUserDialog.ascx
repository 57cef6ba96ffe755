<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlAddUserDialog.ascx.cs" Inherits="ctrl_inner_ctrlAddUserDialog" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlDropDrownUserGroupsAndUsers" Src="~/ctrl/inner/ctrlDropDrownUserGroupsAndUsers.ascx" %>
<div class="addUserDialog" id="<%= ClientID %>">
    <p>Lägg till personal <uc:ctrl_inner_ctrlDropDrownUserGroupsAndUsers ID="ctrlDropDrownUserGroupsAndUsers1" runat="server" />
        <input type="button" value="Lägg till" onclick="__doPostBack('<%= UniqueID %>', 'addUser:' + document.getElementById('<%= ctrlDropDrownUserGroupsAndUsers1.ClientID %>_users').value);" /></p>
    <asp:HiddenField ID="hbUsersToAdd" runat="server" />
    <asp:Repeater ID="repUsers" runat="server">
        <ItemTemplate><label class="addUser" style="display:<%# IsUserSelected((string)Eval("pkId"), false) %>"><input type="checkbox" value="<%# Eval("pkId") %>" /> <%# HttpUtility.HtmlEncode(Eval("FirstName") + " " + Eval("LastName")) %><br /></label></ItemTemplate>
    </asp:Repeater>
    <input type="button" value="Lägg till markerade" onclick="ctrlAddUserDialogAdd('<%= ClientID %>', '<%= hbUsersToAdd.ClientID %>', '<%= UniqueID %>');" />
</div>
<script type="text/javascript">
    // the ticked users go to the hidden field the code splits (hbUsersToAdd), then addUsers posts back
    function ctrlAddUserDialogAdd(id, hfId, uniqueId) {
        var ids = [], boxes = document.getElementById(id).querySelectorAll('label.addUser input');
        for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(boxes[i].value);
        document.getElementById(hfId).value = ids.join(',');
        __doPostBack(uniqueId, 'addUsers:1');
    }
</script>
