<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlContextMenuTaxiPersonalSchema.ascx.cs" Inherits="ctrl_ContextMenu_ctrlContextMenuTaxiPersonalSchema" %>
<div class="menu" id="divContextMenu">
    <ul>
        <li class="edit" style="display:<%= IsSchemaOwnerDisplay() %>"><a href="javascript:OpenEventEditor();">Redigera pass</a></li>
        <li class="absence" style="display:<%= IsSchemaOwnerDisplayAbs() %>"><a href="javascript:OpenEventAbsence();">Frånvaro</a></li>
        <li class="delete" style="display:<%= IsSchemaOwnerDisplay() %>"><a href="javascript:OpenDeleteEvent();">Ta bort pass</a></li>
    </ul>
</div>
