<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="NewsFromIxnerix.ascx.cs" Inherits="ctrl_news_ctrlNewsFromIxnerix" %>

