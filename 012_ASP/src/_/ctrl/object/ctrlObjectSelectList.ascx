<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlObjectSelectList.ascx.cs" Inherits="ctrl_object_ctrlObjectSelectList" %>
<div class="objectSelectList">
<asp:Repeater ID="repGroups" runat="server">
    <ItemTemplate><div class="objectGroup"><%# GetTitle((string)Eval("pkId"), (string)Eval("name")) %>
    <asp:Repeater ID="repObjects" runat="server" DataSource='<%# GetObjectList((string)Eval("pkId")) %>'><ItemTemplate><label><input type="checkbox" class="cbObjectToAdd" name="cbObjectToAdd" value="<%# Eval("pkId") %>" group="grp_<%# GetObjectGroup((string)Eval("pkId")) %>" /> <%# HttpUtility.HtmlEncode(Eval("objectName")) %> <%# HttpUtility.HtmlEncode(Eval("identificationNumber")) %></label><br /></ItemTemplate></asp:Repeater>
    </div></ItemTemplate>
</asp:Repeater>
</div>
<script type="text/javascript">
// A group's box ticks its objects.
$(document).on('change', '.cbGroupToAdd', function () { $('.cbObjectToAdd[group="' + $(this).attr('group') + '"]').prop('checked', this.checked); });
</script>
