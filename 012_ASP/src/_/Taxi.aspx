<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Taxi.aspx.cs" Inherits="_Taxi" %>
