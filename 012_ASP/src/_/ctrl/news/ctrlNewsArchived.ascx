<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlNewsArchived.ascx.cs" Inherits="ctrl_news_ctrlNewsArchived" %>
