<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlMessage.ascx.cs" Inherits="ctrl_Messages_CtrlInbox" %>
<div class="inbox">
    <h3>Inkorg</h3>
    <asp:Label ID="lblNoMsg" runat="server" />
    <table class="list">
    <asp:Repeater ID="repMailList" runat="server">
        <ItemTemplate><tr class="<%# (bool)Eval("IsRead") ? "read" : "unread" %>">
            <td><a href="<%# Page.ClientScript.GetPostBackClientHyperlink(this, "mailClickInbox:" + Eval("pkId")) %>"><%# Eval("Subject") %></a></td>
            <td><%# HttpUtility.HtmlEncode(GetNameFromId(Eval("fkUserIdFrom"))) %></td>
            <td><%# Eval("SendDate", "{0:yyyy-MM-dd HH:mm}") %></td>
            <td><a href="<%# Page.ClientScript.GetPostBackClientHyperlink(this, "mailDelete:" + Eval("pkId")) %>">Ta bort</a></td>
        </tr></ItemTemplate>
    </asp:Repeater>
    </table>
    <a href="<%= Page.ClientScript.GetPostBackClientHyperlink(this, "mailMarkAllRead:1") %>">Markera alla som lästa</a>
    <a href="<%= Page.ClientScript.GetPostBackClientHyperlink(this, "mailDeleteAllRead:1") %>">Ta bort alla lästa</a>

    <h3>Skickade</h3>
    <asp:Label ID="lblNoSentMsg" runat="server" />
    <table class="list">
    <asp:Repeater ID="repListMail" runat="server">
        <ItemTemplate><tr>
            <td><a href="<%# Page.ClientScript.GetPostBackClientHyperlink(this, "mailClickSent:" + Eval("pkId")) %>"><%# Eval("Subject") %></a></td>
            <td><%# HttpUtility.HtmlEncode(GetNameFromId(Eval("fkUserIdTo"))) %></td>
            <td><%# Eval("SendDate", "{0:yyyy-MM-dd HH:mm}") %></td>
            <td><a href="<%# Page.ClientScript.GetPostBackClientHyperlink(this, "mailDelete:" + Eval("pkId")) %>">Ta bort</a></td>
        </tr></ItemTemplate>
    </asp:Repeater>
    </table>
    <a href="<%= Page.ClientScript.GetPostBackClientHyperlink(this, "mailDeleteAllSent:1") %>">Ta bort alla skickade</a>

    <div class="mailRead">
        <asp:Label ID="lblToFrom" runat="server" /> <asp:Label ID="lblDate" runat="server" />
        <div><asp:Label ID="lblBody" runat="server" /></div>
        <button id="btnMailReply" runat="server" type="button" disabled="disabled" onclick="document.getElementById('divMailWrite').style.display='block';">Svara</button>
    </div>
    <div id="divMailWrite" style="display:none">
        <input type="hidden" name="hfRecipents" value="<%= CurrentReplyId %>" />
        <p>Ämne<br /><input type="text" name="tbSubject" value="<%= Subject %>" /></p>
        <p><textarea name="tbBody" rows="6" cols="60"></textarea></p>
        <label><input type="checkbox" name="cbSendSmsMsg" /> Skicka som sms</label>
        <label><input type="checkbox" name="cbSendEmailMsg" /> Skicka som e-post</label>
        <a href="<%= Page.ClientScript.GetPostBackClientHyperlink(this, "mailSend:1") %>">Skicka</a>
    </div>
</div>
