<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlChat.ascx.cs" Inherits="ctrl_support_ctrlChat" %>
<div class="support">
    <h3>Support</h3>
    <p>Har du frågor? Kontakta supporten.</p>
</div>
