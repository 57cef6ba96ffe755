<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrl_competence_ctrlCompetenceList.cs" Inherits="ctrl_competence_ctrlCompetenceList" %>
<asp:HiddenField ID="hfctrlCompetenceListSelectCompIds" runat="server" />
<div class="competenceList" id="<%= ClientID %>_list">
<asp:Repeater ID="repCompetence" runat="server">
    <ItemTemplate><label><input type="checkbox" class="cbCompetence" value="<%# Eval("pkId") %>" <%# Checked(Eval("pkId")) %> onclick="ctrlCompetenceListCollect('<%# ClientID %>_list', '<%# hfctrlCompetenceListSelectCompIds.ClientID %>');" /> <%# HttpUtility.HtmlEncode(Eval("competenceName")) %></label><br /></ItemTemplate>
</asp:Repeater>
</div>
<script type="text/javascript">
    // the ticked competences, as the ids the hidden field hands on (comma separated)
    function ctrlCompetenceListCollect(listId, hfId) {
        var ids = [], boxes = document.getElementById(listId).querySelectorAll('input.cbCompetence');
        for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(boxes[i].value);
        document.getElementById(hfId).value = ids.join(',');
    }
</script>
