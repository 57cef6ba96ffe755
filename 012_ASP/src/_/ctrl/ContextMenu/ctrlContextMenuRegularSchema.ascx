<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlContextMenuRegularSchema.ascx.cs" Inherits="ctrl_ContextMenu_ctrlContextMenuRegularSchema" %>
<div class="menu" id="divContextMenu">
    <ul>
        <li class="edit" style="display:<%= IsSchemaOwnerDisplay() %>"><a href="javascript:OpenEventEditor();">Redigera pass</a></li>
        <li class="absence" style="display:<%= IsSchemaOwnerDisplayAbs() %>"><a href="javascript:OpenEventAbsence();">Frånvaro</a></li>
        <li class="sick" style="display:<%= IsSickLeaveActive() %>"><a href="javascript:OpenEventAbsence();">Sjukanmälan</a></li>
        <li class="overtime" style="display:<%= IsOvertimeActiveAndAvailable() %>"><a href="javascript:OpenEventAbsenceOvertime();">Ledigt mot övertid</a></li>
        <li class="give" style="display:<%= IsGiveEventActive() %>"><a href="javascript:OpenGiveEvent();">Ge bort pass</a></li>
        <li class="request" style="display:<%= CanChangeJobRequest() %>"><a href="javascript:OpenUserChangeRequest();">Begär byte/avbokning</a></li>
        <li class="needs" style="display:<%= CanMoveToNeeds() %>"><a href="javascript:OpenStaffNeedsPartOfEvent();">Gör om till behov</a></li>
        <li class="split" style="display:<%= CanSplitEvents() %>"><a href="javascript:OpenSplitEvent();">Dela pass</a></li>
        <li class="ghost" style="display:<%= IsGhostEventsActive() %>"><a href="javascript:ToggleGhostEvent();">Spökpass på/av</a></li>
        <li class="info" style="display:<%= CanSeeInfo() %>"><a href="javascript:OpenUserInfo();">Kontaktuppgifter</a></li>
        <li class="message" style="display:<%= IsSchemaOwnerAndMsgEnabledDisplay() %>"><a href="javascript:OpenSendMessage();">Skicka meddelande</a></li>
        <li class="delete" style="display:<%= IsSchemaOwnerDisplay() %>"><a href="javascript:OpenDeleteEvent();">Ta bort pass</a></li>
    </ul>
</div>
