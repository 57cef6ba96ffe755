<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="css.aspx.cs" Inherits="static_css_css" ContentType="text/css" EnableViewState="false" %>
