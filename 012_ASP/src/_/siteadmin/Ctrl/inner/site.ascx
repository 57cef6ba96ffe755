<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="site.ascx.cs" Inherits="MELVALIN.Site.Admin2.Ctrl.inner.site" %>
Site
