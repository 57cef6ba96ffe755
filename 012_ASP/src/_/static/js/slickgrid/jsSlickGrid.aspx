<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="jsSlickGrid.aspx.cs" Inherits="static_js_slickgrid_jsSlickGrid" EnableViewState="false" %>
