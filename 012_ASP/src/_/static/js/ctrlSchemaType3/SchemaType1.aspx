<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SchemaType1.js.aspx.cs" Inherits="static_js_ctrlSchemaType3_SchemaType1" EnableViewState="false" %>
