<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="Database.ascx.cs" Inherits="MELVALIN.Site.Admin2.Ctrl.inner.Database" %>
