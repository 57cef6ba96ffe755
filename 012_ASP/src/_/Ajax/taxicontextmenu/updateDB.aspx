<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="updateDB.aspx.cs" Inherits="Ajax_taxicontextmenu_updateDB" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />


<script type="text/javascript">
function ReplaceUserOnEvent(oldUserId, newUserId, dataObj, ok, fail) { PageMethods.ReplaceUserOnEvent(oldUserId, newUserId, dataObj, ok, fail); }
function BookStaffListToEvent(userlist, dataObj, ok, fail) { PageMethods.BookStaffListToEvent(userlist, dataObj, ok, fail); }
function RemoveStaffFromEvent(dataObj, ok, fail) { PageMethods.RemoveStaffFromEvent(dataObj, ok, fail); }
function bookSelfToItem(dataObj, ok, fail) { PageMethods.bookSelfToItem(dataObj, ok, fail); }
function bookUserToItem(dataObj, ok, fail) { PageMethods.bookUserToItem(dataObj, ok, fail); }
function addEventFromEventType(dataObj, ok, fail) { PageMethods.addEventFromEventType(dataObj, ok, fail); }
function delEvent(dataObj, ok, fail) { PageMethods.delEvent(dataObj, ok, fail); }
function CreateOrUpdateEvent(userId, date, row, eventId, objectId, timeStart, timeEnd, text, comment, color, breakInMin, breakStart, bgImage, saveAsTemplate, saveTemplateOnAllSchema, ok, fail) { PageMethods.CreateOrUpdateEvent(userId, date, row, eventId, objectId, timeStart, timeEnd, text, comment, color, breakInMin, breakStart, bgImage, saveAsTemplate, saveTemplateOnAllSchema, ok, fail); }
</script>
</form>
</body>
</html>
