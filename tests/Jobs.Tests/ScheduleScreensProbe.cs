using System;
using System.IO;
using Xunit;
using static Jobs.Tests.ScheduleTests;
namespace Jobs.Tests
{
    public class ScheduleScreensProbe
    {
        static void Save(Browser b, string name) => File.WriteAllText("/tmp/sched/shots/" + name + ".html", b.Html.Replace("<head>", "<head><base href=\"http://127.0.0.1:8080/\">"));
        [Fact]
        public void Screens()
        {
            var (b, companyId, adminId) = Admin();
            var (evaUser, eva) = StaffNeedTests.Employee(b, "Eva", "0709876543");
            string schemaId = NewSchema(b, companyId, "Kök", adminId, eva);
            var t = Shift("", Monday, "07:00", "16:00", "Morgon"); t["saveAsTemplate"] = "on";
            b.PageMethod(Proxy + "CreateEventTypeFromWeb", new { eventInfo = t });
            Save(b.Get("EditSchema.aspx"), "1-editschema"); Save(b.Get("passmallar.aspx"), "1-passmallar");
            b.PageMethod(Proxy + "SetUsersOnSchema", new { newUsers = new[] { eva, adminId } });
            var week = (System.Collections.Generic.Dictionary<string, object>)b.PageMethod(Proxy + "GetEventsFromDate", new { startdate = Monday, days = 7, skipRollOut = "", imageLinkStyle = "" });
            string tue = DateTime.Parse(Monday).AddDays(1).ToString("yyyy-MM-dd");
            string shift = ((string)b.PageMethod(Proxy + "CreateOrUpdateEvent", new { eventInfo = Shift(eva, tue, "08:00", "17:00", "Dag") })).Substring(3);
            string needsUser = (string)((System.Collections.Generic.Dictionary<string, object>)week["staffNeedUserDynamic"])["id"];
            string need = ((string)b.PageMethod(Proxy + "CreateOrUpdateEvent", new { eventInfo = Shift(needsUser, DateTime.Parse(Monday).AddDays(3).ToString("yyyy-MM-dd"), "10:00", "14:00", "Inventering") })).Substring(3);
            Save(b.Get("schema.aspx"), "2-schema");
            var e = JobTests.LogIn(evaUser, "Anst.lld1"); e.SetCookie("SelectedSchema", schemaId);
            e.PageMethod(Proxy + "StaffNeedsQueueUser", new { currentUser = eva, eventId = need });
            string typeId = (string)Db.Row("SELECT fkEventTypeId FROM tblEvent WHERE pkId = @id", ("@id", need))[0];
            string thu = DateTime.Parse(Monday).AddDays(3).ToString("yyyy-MM-dd");
            Save(b.Get("Ajax/V2/NeedEventQueue.aspx?d=" + thu + "&eid=" + need + "&etid=" + typeId + "&dc=0"), "3-queue");
            b.PageMethod(Proxy + "StaffNeedsQueueBookUser", new { userToBook = eva, eventTypeId = typeId, eventDate = thu, eventId = need });
            Save(e.Get("mittschema.aspx"), "3-mittschema-eva");
            e.PageMethod(Proxy + "SendUserChangeRequest", new { eventId = shift, msgBody = "Tandläkare" });
            Save(b.Get("meddelanden.aspx"), "4-meddelanden-admin");
            string code = (string)Db.Row("SELECT requestCode FROM tblRequestEventMapping WHERE fkEventId = @e", ("@e", shift))[0];
            File.WriteAllText("/tmp/sched/shots/4-answer.txt", (string)b.PageMethod("Ajax/ManageTimeOffRequest.aspx/AllowTimeOffByRequest", new { rCode = code, allow = "0" }));
            Save(e.Get("mittschema.aspx"), "4-mittschema-eva");
            Save(e.Get("meddelanden.aspx"), "4-meddelanden-eva");
        }
    }
}
