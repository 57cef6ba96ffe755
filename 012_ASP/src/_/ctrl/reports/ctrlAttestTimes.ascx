<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlAttestTimes.ascx.cs" Inherits="ctrl_reports_ctrlAttestTimes" %>
<div class="attestTimes">
<h3>Attestera tider</h3>
<asp:PlaceHolder ID="phNoAccessAttestTimes" runat="server"><p>Attest kräver modulen Stämpelklocka eller Tidrapportering.</p></asp:PlaceHolder>
<asp:PlaceHolder ID="phAttestTimes" runat="server" Visible="false">
    <p>Period <asp:TextBox ID="tbDateStart" runat="server" CssClass="datepicker" /> - <asp:TextBox ID="tbDateEnd" runat="server" CssClass="datepicker" />
        <a href="<%= Page.ClientScript.GetPostBackClientHyperlink(this, "setDate:1") %>" class="btn btn-default">Visa</a></p>
    <p><asp:RadioButton ID="rbOrderByPersGroup" runat="server" GroupName="orderBy" Text="Per personalgrupp" Checked="true" AutoPostBack="true" OnCheckedChanged="rbOrderBy_SelectedIndexChanged" /> 
        <asp:RadioButton ID="rbOrderBySchema" runat="server" GroupName="orderBy" Text="Per schema" AutoPostBack="true" OnCheckedChanged="rbOrderBy_SelectedIndexChanged" /> 
        <asp:RadioButton ID="rbOrderByStation" runat="server" GroupName="orderBy" Text="Per kostnadsställe" AutoPostBack="true" OnCheckedChanged="rbOrderBy_SelectedIndexChanged" /> 
        <asp:RadioButton ID="rbShowAttested" runat="server" Text="Visa även attesterade" /></p>
    <asp:HiddenField ID="hfStationAttest" runat="server" />
    <asp:HiddenField ID="hfUserAttest" runat="server" />
    <p>Personalgrupper <asp:Repeater ID="repEmployeeGroup" runat="server">
        <ItemTemplate><label><input type="checkbox" name="cbEmployeeGroup" value="<%# Eval("pkId") %>" onchange="attestFilter()" /><%# HttpUtility.HtmlEncode(Eval("name")) %></label> </ItemTemplate>
    </asp:Repeater></p>
    <p>Kostnadsställen <asp:Repeater ID="repStationGroup" runat="server">
        <ItemTemplate><label><input type="checkbox" name="cbStation" value="<%# Eval("pkId") %>" onchange="attestFilter()" /><%# HttpUtility.HtmlEncode(Eval("name")) %></label> </ItemTemplate>
    </asp:Repeater></p>
    <asp:Repeater ID="repFilterGroups" runat="server">
        <HeaderTemplate><p>Visa <select id="selFilterGroup" onchange="attestFilter()"><option value="">- Alla -</option></HeaderTemplate><ItemTemplate><option value="<%# Eval("pkId") %>"><%# HttpUtility.HtmlEncode(Eval("name")) %></option></ItemTemplate><FooterTemplate></select></p></FooterTemplate>
    </asp:Repeater>
    <asp:PlaceHolder ID="phEmptyList" runat="server"><p>Välj period och klicka på Visa.</p></asp:PlaceHolder>
    <asp:Repeater ID="repGroups" runat="server">
        <ItemTemplate><div class="group" data-id="<%# Eval("pkId") %>"><h4><%# GetTitle((string)Eval("pkId"), HttpUtility.HtmlEncode((string)Eval("name"))) %></h4><asp:Repeater ID="repUsersInGroup" runat="server" DataSource='<%# GetUserList((string)Eval("pkId")) %>'><ItemTemplate><div class="user" data-uid="<%# Eval("pkId") %>"><a href="#" onclick="return OpenUserAttest(this);"><%# HttpUtility.HtmlEncode(Eval("FirstName") + " " + Eval("LastName")) %></a></div></ItemTemplate></asp:Repeater></div></ItemTemplate>
    </asp:Repeater>
</asp:PlaceHolder>
</div>
<script type="text/javascript">
    // Opens one user's times of the period (~/Ajax/UserAttestTimesInfo.aspx) for attest.
    function OpenUserAttest(a) {
        var user = $(a).closest('.user');
        OpenDialog('/Ajax/UserAttestTimesInfo.aspx?id=' + user.attr('data-uid') + '&d1=' + $('#<%= tbDateStart.ClientID %>').val() + '&d2=' + $('#<%= tbDateEnd.ClientID %>').val() + '&showAttested=<%= ShowAttested.ToLower() %>',
            user.text(), 1000, 520);
        return false;
    }
    // A break or customer changed in a dialog over the user's times: those times are loaded anew.
    function DialogChanged() {
        var d = OpenDialog.open[OpenDialog.open.length - 1];
        if (d) d.find('iframe')[0].contentWindow.location.reload(); else location.reload();
    }
    // Shows the groups chosen in the list and among the checked groups and cost centres.
    function attestFilter() {
        var chosen = $('#selFilterGroup').val(), checked = $('input[name=cbEmployeeGroup]:checked, input[name=cbStation]:checked').map(function () { return this.value; }).get();
        $('.attestTimes .group').each(function () {
            var id = $(this).attr('data-id');
            $(this).toggle((!chosen || chosen == id) && (!checked.length || $.inArray(id, checked) >= 0));
        });
    }
</script>
