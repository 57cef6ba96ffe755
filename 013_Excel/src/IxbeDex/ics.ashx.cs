/*
 * Serves an iCalendar feed of one user's booked events over HTTP, taking the user id from the file
 * name of the requested URL. ProcessRequest sets no-cache calendar headers and builds the calendar
 * object. It looks up an active user of an active company and loads their events from yesterday up
 * to the company's forward window. It filters those events, turns each into a VEVENT using
 * GetNameForDesc and GetSummary for its text, and writes the serialized calendar as the response
 * body. Failures are written to DBErrorLog at three levels: per event, during serialization, and
 * for the whole request.
 */
using DDay.iCal;
using DDay.iCal.Serialization.iCalendar;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;

namespace IxbeDex
{
    public class IcsHandler : IHttpHandler
    {
        /// <summary>
        /// Days ahead to include, 60 by default. ProcessRequest overwrites it with the company's
        /// futureDaysToShow when that is set, so the value only holds because instances are not
        /// reused.
        /// </summary>
        int countOfDays = 60;

        /// <summary>
        /// Returning false makes ASP.NET build a new handler per request, which keeps the
        /// countOfDays override from leaking into another user's request.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Builds the time line of the description: an optional "Frånvaro: &lt;name&gt;" line, then
        /// the event type name with its display times in brackets, or only the times. For example,
        /// name "Dag" with 07:00 and 16:00 gives "Dag (07:00 - 16:00)", and no name gives "07:00 -
        /// 16:00". evt.tblEventType must not be null, since it is read before any check.
        /// </summary>
        private string GetNameForDesc(tblEvent evt)
        {
            string result = "";
            string start = evt.tblEventType.DisplayStartTime;
            string end = evt.tblEventType.DisplayEndTime;
            if (evt.Absence != null && evt.Absence.isSet)
            {
                result += "Frånvaro: " + evt.Absence.name + Environment.NewLine;
            }
            if (!string.IsNullOrEmpty(evt.tblEventType.Name))
            {
                result += evt.tblEventType.Name;
                result += " (" + start + " - " + end + ")";
            }
            else
            {
                result += start + " - " + end;
            }
            return result;
        }

        /// <summary>
        /// Title of the calendar entry. A set absence shows only its name. Otherwise it shows
        /// "station / schema" plus the type's date label and name, e.g. "Nord / Kassa " followed by
        /// DisplayDateLableAndName.
        /// </summary>
        private string GetSummary(tblEvent evt)
        {
            string result = "";
            if
                (evt.Absence != null && evt.Absence.isSet)
            {
                result = (evt.Absence.name);
            }
            else
            {
                string schema = evt.tblSchema.name;
                string station = evt.tblSchema.tblStation.name;
                result = (station + " / " + schema + " " + evt.tblEventType.DisplayDateLableAndName);
            }
            return result;
        }

        public void ProcessRequest(HttpContext context)
        {
            try
            {

                // Headers are cleared before the calendar content type is set. Caching is then
                // disabled through no-store and an expiry date ten days in the past, so clients
                // fetch a fresh copy each time.
                context.Response.ClearHeaders();
                context.Response.AddHeader("Accept-Ranges", "bytes");
                context.Response.AddHeader("Content-Type", "text/calendar");
                context.Response.Cache.SetLastModified(System.DateTime.Today.AddDays(-1).ToUniversalTime());
                context.Response.Cache.SetNoStore();
                context.Response.Cache.SetExpires(System.DateTime.Today.AddDays(-10).ToUniversalTime());
                // The file name without extension is the user id, so a request for
                // ".../abc123.ics" looks up "abc123". An empty id ends the response with headers
                // only.
                string fileName = Path.GetFileNameWithoutExtension(context.Request.RawUrl);

                string id = fileName;
                if (string.IsNullOrEmpty(id))
                {
                    return;
                }

                // The window starts one day before today, so yesterday's events are still listed.
                int daysPastToShow = 1;

                // X-WR-CALNAME and X-WR-TIMEZONE are non-standard properties that many calendar
                // clients read for the feed's display name and time zone.
                ICalendarProperty xWrCalName = new CalendarProperty();
                xWrCalName.Name = "X-WR-CALNAME";
                xWrCalName.Value = "www.Ixnerix.example";
                ICalendarProperty xWrTimeZone = new CalendarProperty();
                xWrTimeZone.Name = "X-WR-TIMEZONE";
                xWrTimeZone.Value = "Europe/Stockholm";
                IICalendar iCalendar = new iCalendar();
                iCalendar.Method = "PUBLISH";
                iCalendar.Scale = "GREGORIAN";
                iCalendar.Properties.Add(xWrCalName);
                iCalendar.Properties.Add(xWrTimeZone);

                iCalendar.ProductID = "-//Sample Scheduling Ltd//EN";
                iCalendar.Version = "2.0";
                SchemaManager sm = SchemaManager.Instance;
                UserManger um = new UserManger();
                CompanyManager cm = CompanyManager.Instance;
                // An unknown or inactive user, or one whose company is inactive, gets an empty
                // body.
                tblUsers u = um.GetActiveUserWithActiveCompanyByUserId(id, true);
                if (u == null)
                {
                    return;
                }

                // What days should be sent
                if (u.tblCompany.futureDaysToShow != null)
                {
                    countOfDays = u.tblCompany.futureDaysToShow.Value;
                }

                // With countOfDays at 60 this asks for events from yesterday through 60 days after
                // today.
                List<tblEvent> events = sm.GetEventFromDateIdAndUserId(System.DateTime.Today.AddDays(-daysPastToShow), System.DateTime.Today.AddDays(countOfDays), id);
                if (events != null)
                {
                    // Events whose classification id is 4 (presentation) never go into the feed.
                    events = events.Where(e => e.tblEventType.tblEventTypeClassification.pkId != 4).ToList();   //presentation

                    // Users below boss level (noAccess, taxinspector, user) keep an event only if
                    // its schema has no VisibleUntilDate, or if the event starts on or before that
                    // date and its classification id is not 14.
                    if (u.UserLevel < (int)GlobalEnums.UserLevel.boss && u.UserLevel != null)
                    {
                        events = events.Where(f => (f.tblSchema.VisibleUntilDate == null ||
                            (f.tblSchema.VisibleUntilDate != null && f.dateStart.Date <= f.tblSchema.VisibleUntilDate.Value && f.tblEventType.tblEventTypeClassification.pkId != 14))).ToList();
                    }

                    string companyId = u.FkCompanyId;
                    sm.GetSchemaAndStationFromCompanyIdList(companyId);



                    // Each event is built in its own try, so one bad record is logged and the loop
                    // moves on to the next.
                    foreach (tblEvent item in events)
                    {
                        try
                        {
                            tblEventType booking = item.tblEventType;
                            Event evt = iCalendar.Create<Event>();

                            string schemaName = item.tblSchema.name;
                            string stationName = item.tblSchema.tblStation.name;
                            string timetext = "";
                            string extraInfo = "";
                            string rastText = "";
                            if (item.tblEventType != null)
                            {
                                timetext = GetNameForDesc(item);
                                if (!string.IsNullOrEmpty(item.tblEventType.Alias))
                                {
                                    extraInfo = "Extra Info: " + item.tblEventType.Alias;
                                }

                                // The "Kundinfo:" line is always added, even when the customer
                                // comment is empty. It follows the alias line when one exists.
                                if (string.IsNullOrWhiteSpace(extraInfo))
                                {
                                    extraInfo = "Kundinfo: " + item.tblEventType.CustomerCommentsForEveryOne;
                                }
                                else
                                {
                                    extraInfo += Environment.NewLine + "Kundinfo: " + item.tblEventType.CustomerCommentsForEveryOne;
                                }
                                // The break line appears only when both break times are set and
                                // BreakInMinutes is non-zero or null. For example, 12:00 to 12:30
                                // with 30 gives "Rast: 12:00 - 12:30 (30min)".
                                if (item.BreakStartDateTime != null && item.BreakEndDateTime != null &&
                                        (item.tblEventType.BreakInMinutes != 0 || item.tblEventType.BreakInMinutes == null))
                                {
                                    rastText = "Rast: " + item.BreakStartDateTime.Value.ToString("HH:mm") + " - " +
                                        item.BreakEndDateTime.Value.ToString("HH:mm") + " (" + item.tblEventType.BreakInMinutes + "min)";
                                }
                            }

                            evt.Summary = GetSummary(item);
                            // The description has these lines in order: time text with the date
                            // label, the break line (possibly empty), the place, and the extra
                            // info.
                            evt.Description = timetext + " " + booking.DisplayDateLable + Environment.NewLine + rastText + Environment.NewLine + "Plats: " + stationName + "/" + schemaName
                              + Environment.NewLine + extraInfo;
                            // Times exactly at midnight are pulled one second inward. An event
                            // from midnight to the next midnight is therefore sent as 00:00:01 to
                            // 23:59:59 of the first day.
                            if (item.WorkStartDateTime.TimeOfDay == new TimeSpan(0, 0, 0))   // This is a multiday
                            {
                                evt.Start = new iCalDateTime(item.WorkStartDateTime.AddSeconds(1));
                            }
                            else
                            {
                                evt.Start = new iCalDateTime(item.WorkStartDateTime);
                            }
                            if (item.WorkEndDateTime.TimeOfDay == new TimeSpan(0, 0, 0))   // This is a multiday
                            {
                                evt.End = new iCalDateTime(item.WorkEndDateTime.AddSeconds(-1));
                            }
                            else
                            {
                                evt.End = new iCalDateTime(item.WorkEndDateTime);
                            }
                            evt.Status = EventStatus.Confirmed;
                            evt.Location = stationName + "/" + schemaName;
                            // These timestamps are set to the moment of the request, and Sequence
                            // stays 0, so every fetch reports every event as just created.
                            evt.LastModified = new iCalDateTime(DateTime.Now);
                            evt.Created = new iCalDateTime(DateTime.Now);
                            evt.DTStamp = new iCalDateTime(DateTime.Now);
                            evt.DTEnd = evt.End;
                            evt.DTStart = evt.Start;
                            // The UID comes from the event's primary key, so the same booking
                            // keeps the same UID on each fetch. Subscribed clients can then update
                            // it in place rather than duplicate it.
                            evt.UID = item.pkId + "@Ixnerix.example";
                            evt.Sequence = 0;
                            // OPAQUE marks the event as busy time in free/busy views.
                            evt.AddProperty("TRANSP", "OPAQUE");
                        }
                        catch (Exception ex)
                        {
                            if (u != null)
                            {
                                DBErrorLog.Log(CurrentUser.User, this.GetType().Name, "GET ICAL in loop", context.Request.Url.ToString(), ex, new string[] { "" });
                            }
                            else
                            {
                                DBErrorLog.Log(null, this.GetType().Name, "GET ICAL  in loop", context.Request.Url.ToString(), ex, new string[] { "" });
                            }
                        }
                    }
                }

                try
                { // Serialize
                    // The whole calendar is serialized in one go. Any exception here is logged,
                    // except one whose message is the index-out-of-range text, and a failure of
                    // the logging itself is swallowed.
                    iCalendarSerializer serializer = new iCalendarSerializer();
                    context.Response.Write(serializer.SerializeToString(iCalendar));

                }
                catch (Exception ex)
                {
                    if (ex.Message != "Index was outside the bounds of the array.")
                    {
                        try
                        {
                            DBErrorLog.Log(null, this.GetType().Name, "GET ICAL Serialize", context.Request.Url.ToString(), ex, new string[] { "" });
                        }
                        catch
                        {
                            // Just continue as we cant do a lot here
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any other failure is logged without a user, and the response ends with whatever
                // was already written.
                try
                {
                    DBErrorLog.Log(null, this.GetType().Name, "GET ICAL General", context.Request.Url.ToString(), ex, new string[] { "" });
                }
                catch
                {
                    // Just continue as we cant do a lot here
                }
                // Just continue...
            }
        }
    }
}
