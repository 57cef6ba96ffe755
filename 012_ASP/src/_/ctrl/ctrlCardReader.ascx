<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlCardReader.ascx.cs" Inherits="ctrl_ctrlCardReader" %>
<div class="cardReader">
    <h3>Kortläsare</h3>
    <p>Dra ditt kort för att stämpla in eller ut.</p>
</div>
