<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="static_js_js.cs" Inherits="static_js_js" ContentType="application/javascript" EnableViewState="false" %>
