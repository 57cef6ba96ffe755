<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlTaxiStatistics.ascx.cs" Inherits="ctrl_taxi_ctrlTaxiStatistics" %>

