<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlNewsArchived.ascx.cs" Inherits="ctrl_news_ctrlNewsArchived" %>
<div class="news">
    <h3>Nyhetsarkiv</h3>
    <a href="Ajax/news/OldNews.aspx">Äldre nyheter</a>
</div>
