/*
 * Business layer over staff time stamps (tblStaffTime), mostly passing calls through to the
 * data-access StaffTimer manager; the login/logout reason list is cached. Create and Update first
 * clear the cached event lists for the stamp's company and user, then write the row, then choose
 * follow-up work by reason code: admin corrections copy the desired time and recalculate flex, and
 * pass reasons add an event class, book overtime as absence or add sick leave. If no reason
 * matches, flex is recalculated when the trigger ranks above Staffroom and both company and user
 * have flex. The helper methods catch every exception, log it with the current web user to the DB
 * error log, and return false.
 */
using System;
using System.Collections.Generic;
using Ixnerix.DataAccessLayer;
using Ixnerix.Common;
using System.IO;
using Ixnerix.BusinessLogic.Administration;

namespace Ixnerix.BusinessLogic.StaffTimer
{
    public class Manager
    {
        #region Singleton member
        /// <summary>
        /// Created eagerly when the type initialises; the private constructor below keeps this the
        /// only instance.
        /// </summary>
        static Manager _instance = new Manager();

        private Manager()
        {

        }

        public static Manager Instance
        {
            get { return _instance; }
        }
        #endregion

        #region Public
        public List<tblStaffTimeLoginOutReason> LoginLogoutReasons()
        {
            // A single fixed key, so one cached list serves every caller regardless of company.
            string key = "LoginLogoutReasonsList";
            var result = CacheManager.RetriveCache(key) as List<tblStaffTimeLoginOutReason>;
            if (result == null)
            {
                result = DataAccessLayer.StaffTimer.Manager.Instance.LoginLogoutReasons();
                // A null result is not cached, so the next call queries the database again.
                if (result != null)
                {
                    CacheManager.CreateCache(key, result);
                }
            }
            return result;
        }

        public tblStaffTime IsUserLoggedIn(string userId)
        {
            // A null or empty id returns null without querying the database.
            if (!string.IsNullOrEmpty(userId))
                return DataAccessLayer.StaffTimer.Manager.Instance.IsUserLoggedIn(userId);
            else
                return null;
        }
        public List<tblStaffTime> GetListFromCompanyIdByDate(string companyId, DateTime startDate, DateTime endDate)
        {
            return DataAccessLayer.StaffTimer.Manager.Instance.GetListFromCompanyIdByDate(companyId, startDate, endDate);
        }
        public List<tblStaffTime> GetListFromUserIdByDate(string userId, DateTime startDate, DateTime endDate)
        {
            return DataAccessLayer.StaffTimer.Manager.Instance.GetListFromUserIdByDate(userId, startDate, endDate);
        }
        public tblStaffTime GetFromId(string pkId)
        {
            return DataAccessLayer.StaffTimer.Manager.Instance.GetFromId(pkId);
        }
        public tblStaffTime GetFromEventId(string eid)
        {
            return DataAccessLayer.StaffTimer.Manager.Instance.GetFromEventId(eid);
        }

        public bool Create(tblStaffTime item, int triggerId, string currentUserId = null)
        {
            string staffItemId = "";
            // Delegates to the core overload with eventId "" and reason 0, and discards the new
            // stamp's id.
            return Create(item, out staffItemId, currentUserId, triggerId);
        }
        public bool Create(tblStaffTime item, int triggerId, int reason, string eventId, string currentUserId = null)
        {
            string staffItemId = "";
            // The public parameter order (triggerId, reason, eventId, currentUserId) is rearranged
            // here to fit the core overload's order.
            return Create(item, out staffItemId, currentUserId, triggerId, eventId, reason);
        }

        public bool Create(tblStaffTime item, out string staffItemId, string currentUserId, int triggerId, string eventId = "", int reason = 0)
        {
            // The three cache prefixes are cleared before the database write, so they are dropped
            // even when the write fails. The attest prefix holds only the company id because that
            // cache covers the whole company.
            CacheManager.DeleteCacheStartsWith("GetEventFromDateIdAndUserId_" + item.FkComapnyId + "_" + item.FkUserId);
            CacheManager.DeleteCacheStartsWith("GetEventFromDateIdAndCompanyForAttest_" + item.FkComapnyId);
            CacheManager.DeleteCacheStartsWith("GetEventFromDateIdAndUserIdForSalary_" + item.FkComapnyId + "_" + item.FkUserId);

            // On failure nothing else runs; on success staffItemId holds the new row's id, which
            // the admin branch logs.
            if (!DataAccessLayer.StaffTimer.Manager.Instance.Create(item, out staffItemId))
                return false;

            UserManger UM = new UserManger();
            // Company-level flex setting; the user's own HasFlex is checked only in the fallback
            // branch.
            bool hasFlex = CompanyManager.Instance.GetCompanySettings<bool>(item.FkComapnyId, (int)Common.Constants.CompanySettings.UseFlexSaldo);

            if (reason == (int)FlexGlidtidEnum.ManualLoginAdmin || reason == (int)FlexGlidtidEnum.ManualCreateSchema)
            {
                // Applied to the in-memory item after the row has been written, so CallFlexSaldo
                // sees the desired in-time, but this method does not write the row again.
                item.DateIn = item.DateInDesired;
                UM.CallFlexSaldo(item, currentUserId, triggerId);
                LogManager.LogStaffTimerFlex(staffItemId, triggerId, reason);
            }
            else if (reason == (int)FlexGlidtidEnum.ManualPassLoggedIn || reason == (int)FlexGlidtidEnum.ManualPassLoggedInWithInactiveSchema)
            {
                // The bool result is ignored, so Create reports true even if adding the event
                // class failed.
                CreateEventClassForStaffTimer(item, reason, eventId);
            }
            else if(reason == (int)FlexGlidtidEnum.ManualPassUseOvertime || reason == (int)FlexGlidtidEnum.ManualPassUseOvertimeWithInactiveSchema)
            {
                UseOvertimeOnStaffTimer(item, reason, eventId, currentUserId);
            }
            else if (triggerId > (int)ActionOrigEnum.Staffroom && hasFlex)
            {
                var user = UM.RetriveUser(item.FkUserId, true);
                // A missing user still counts as a successful create, because the stamp is already
                // saved.
                if (user == null)
                    return true;
                if (user.HasFlex)
                    UM.CallFlexSaldo(item, currentUserId, triggerId);
            }
            return true;
        }

        public bool Update(tblStaffTime item, int triggerId, string currentUserId = null, int reason = 0)
        {
            // Cleared before the update for the same reason as in Create, so the caches are
            // dropped even if the update fails.
            CacheManager.DeleteCacheStartsWith("GetEventFromDateIdAndUserId_" + item.FkComapnyId + "_" + item.FkUserId);
            CacheManager.DeleteCacheStartsWith("GetEventFromDateIdAndCompanyForAttest_" + item.FkComapnyId);
            CacheManager.DeleteCacheStartsWith("GetEventFromDateIdAndUserIdForSalary_" + item.FkComapnyId + "_" + item.FkUserId);

            // Returns false before any flex or event follow-up if the row could not be updated.
            if (!DataAccessLayer.StaffTimer.Manager.Instance.Update(item))
                return false;

            UserManger UM = new UserManger();
            bool hasFlex = CompanyManager.Instance.GetCompanySettings<bool>(item.FkComapnyId, (int)Common.Constants.CompanySettings.UseFlexSaldo);

            if (reason == (int)FlexGlidtidEnum.ManualLogoutLoggedInAdmin || reason == (int)FlexGlidtidEnum.ManualLoginOutLoggedOutAdmin)
            {
                // As in Create, only the in-memory item gets the desired out-time, and it reaches
                // the flex recalculation and not the stored row.
                item.DateOut = item.DateOutDesired;
                UM.CallFlexSaldo(item, currentUserId, triggerId);
                // Logs the stamp's own pkId, since an update creates no new id.
                LogManager.LogStaffTimerFlex(item.pkId, triggerId, reason);
            }
            else if (reason == (int)FlexGlidtidEnum.ManualPassWithLogin || reason == (int)FlexGlidtidEnum.ManualPassWithLogout)
            {
                // The stamp's FkEventType is passed as the event id to look up.
                CreateEventClassForStaffTimer(item, reason, item.FkEventType);
            }
            else if (reason == (int)FlexGlidtidEnum.ManualPassUseOvertime || reason == (int)FlexGlidtidEnum.ManualPassUseOvertimeWithInactiveSchema)
            {
                UseOvertimeOnStaffTimer(item, reason, item.FkEventType, currentUserId);
            }
            else if (reason == (int)FlexGlidtidEnum.ManualPassSickWithLogin || reason == (int)FlexGlidtidEnum.ManualPassSickWithLogout)
            {
                // Only the two sick-pass reasons reach sick leave, and its bool result is ignored
                // like the others.
                AddSickLeaveOnStaffTimer(item, reason, item.FkEventType, currentUserId);
            }
            else if (triggerId > (int)ActionOrigEnum.Staffroom && hasFlex)
            {
                // As in Create, the flex check looks up the stamp's owner.
                var user = UM.RetriveUser(item.FkUserId, true);
                if (user == null)
                    return true;
                if (user.HasFlex)
                    UM.CallFlexSaldo(item, currentUserId, triggerId);
            }
            return true;
        }

        public bool Delete(string pkId)
        {
            return DataAccessLayer.StaffTimer.Manager.Instance.Delete(pkId);
        }

        public bool DeleteEventFKFromStaffTimer(string eventPkId)
        {
            return DataAccessLayer.StaffTimer.Manager.Instance.DeleteEventFKFromStaffTimer(eventPkId);
        }

        public bool UpdateEventFK(string eventPkId, string pkId)
        {
            return DataAccessLayer.StaffTimer.Manager.Instance.UpdateEventFK(eventPkId, pkId);
        }

        public bool UpdateSchemaFK(string schemaId, string staffTimerItemId)
        {
            return DataAccessLayer.StaffTimer.Manager.Instance.UpdateSchemaFK(schemaId, staffTimerItemId);
        }

        /// <summary>
        /// Records the gap between the stamped time and the scheduled time as an event class on a
        /// cloned event type. For type 5 it also records that gap as overtime.
        /// </summary>
        public bool CreateEventClassForStaffTimer(tblStaffTime item, int reason, string eventId)
        {
            try
            {
                // Reasons in neither list leave typeNr at 0.
                int typeNr = 0;

                if (reason == (int)FlexGlidtidEnum.ManualLoginAdmin || reason == (int)FlexGlidtidEnum.ManualPassWithLogin || reason == (int)FlexGlidtidEnum.ManualPassLoggedIn)
                    typeNr = 5; // "Jobba" or "Beredskap"
                else if (reason == (int)FlexGlidtidEnum.ManualLogoutLoggedInAdmin || reason == (int)FlexGlidtidEnum.ManualPassWithLogout || reason == (int)FlexGlidtidEnum.ManualPassLoggedInWithInactiveSchema)
                    typeNr = 3; // Vanlig  eller Ful arbetstid

                tblEvent evt = SchemaManager.Instance.RetriveEventWithEventType(eventId);

                // Returns false without logging when no event is found for the id.
                if (evt == null)
                    return false;

                // Both times default to the current time of day when the stamp or the event type
                // lacks the value.
                TimeSpan logTime = DateTime.Now.TimeOfDay;
                TimeSpan origTime = DateTime.Now.TimeOfDay;

                // Only ManualLoginAdmin, ManualPassLoggedInWithInactiveSchema and
                // ManualPassLoggedIn take this login branch, pairing the stamp's in-time with the
                // scheduled start. Every other reason, ManualPassWithLogin included, pairs the
                // scheduled end with the stamp's out-time.
                if (reason == (int)FlexGlidtidEnum.ManualLoginAdmin || reason == (int)FlexGlidtidEnum.ManualPassLoggedInWithInactiveSchema || reason == (int)FlexGlidtidEnum.ManualPassLoggedIn)
                {
                    if (item.DateIn.HasValue)
                        logTime = item.DateIn.Value.TimeOfDay;

                    if (evt.tblEventType != null && (evt.tblEventType.TimeStart).HasValue)
                        origTime = evt.tblEventType.TimeStart.Value;
                }
                else
                {
                    if (evt.tblEventType != null && (evt.tblEventType.TimeEnd).HasValue)
                        logTime = evt.tblEventType.TimeEnd.Value;

                    if (item.DateOut.HasValue)
                        origTime = item.DateOut.Value.TimeOfDay;
                }

                // Rebuilds the time from hours and minutes only, dropping seconds, milliseconds
                // and any day part, so 08:07:45 becomes 08:07:00.
                logTime = new TimeSpan(0, logTime.Hours, logTime.Minutes, 0, 0); // Stäng av sekunder för hele ixnerix
                origTime = new TimeSpan(0, origTime.Hours, origTime.Minutes, 0, 0); // Stäng av sekunder för hele ixnerix

                // Computed from the truncated pair, so seconds never affect the minute count.
                int minutes = DateHelper.GetTimeInMinutesFromTimeSpanForStaffTimer(logTime, origTime);


                string personId = item.FkUserId;
                string originalEventTypeId = evt.FkEventTypeId;
                // The event's type is swapped for a clone; the class is written to the clone, and
                // the original type's classes are copied over first.
                string cloneEventTypeId = SchemaManager.Instance.ReplaceEventTypeWithClone(evt.pkId, originalEventTypeId);

                SchemaManager.Instance.CopyEventClassToEvent(cloneEventTypeId, item.FkUserId, originalEventTypeId);
                SchemaManager.Instance.CreateEventClass(cloneEventTypeId, typeNr, logTime, origTime, personId, 1, true);
                
                // Only type 5 adds to overtime, booking the minutes with type 1 against the same
                // event.
                if (typeNr == 5)
                {
                    UserManger UM = new UserManger();
                    UM.CreateOrUpdateOvertime(item.FkUserId, eventId, minutes, 1);
                }

                LogManager.LogStaffTimerAddEventClass(item, reason, minutes);
            }
            catch (Exception Ex)
            {
                var user = Util.RetriveCurrentWebUser();
                // The failing item, reason and event id are logged with the exception before
                // returning false.
                DataAccessLayer.DBErrorLog.Log(user, "CreateEventClassForStaffTimer", Ex, item, reason, eventId);

                return false;
            }
            return true;
        }

        /// <summary>
        /// Books overtime taken as a partial absence on the event and reduces the user's overtime
        /// by the same number of minutes.
        /// </summary>
        public bool UseOvertimeOnStaffTimer(tblStaffTime item, int reason, string eventId, string currentUserId)
        {
            try
            {
                UserManger UM = new UserManger();

                tblEvent evt = SchemaManager.Instance.RetriveEventWithEventType(eventId);

                if (evt == null)
                    return false;

                tblEventAbsence tblEventAbsence = new tblEventAbsence()
                {
                    tblAbsence = new tblAbsence { pkId = 9 },
                    tblEvent = new tblEvent { pkId = eventId },
                };

                // Times go through short-time strings and back through TimeSpan.Parse. This only
                // works when the current culture gives a form TimeSpan.Parse accepts, such as
                // "08:00"; a form like "8:00 AM" throws, and the method then returns false.
                string evtStartStr = evt.WorkStartDateTime.ToShortTimeString();
                string evtEndStr = evt.WorkEndDateTime.ToShortTimeString();
                // If the stamp lacks the needed in-time or out-time, the empty string makes
                // TimeSpan.Parse throw, so the method logs and returns false.
                string evtLoginStr = "";
                string evtLogoutStr = "";
                int absenceTimeInMinutes = 0;

                if (item.DateIn.HasValue)
                    evtLoginStr = item.DateIn.Value.ToShortTimeString();

                if (item.DateOut.HasValue)
                    evtLogoutStr = item.DateOut.Value.ToShortTimeString();

                // For ManualPassUseOvertime the absence runs from the scheduled start to the
                // login, rounded to the nearest 5 minutes. A login at 08:13 gives 493/5 = 98.6,
                // which rounds to 99, so the stop is 495 minutes, or 08:15. Whole minutes divided
                // by 5 never end in .5, so the midpoint rule of Math.Round never applies.
                if (reason == (int)FlexGlidtidEnum.ManualPassUseOvertime)
                {
                    tblEventAbsence.startTime = TimeSpan.Parse(evtStartStr);
                    tblEventAbsence.stopTime = TimeSpan.FromMinutes(5 * Math.Round(TimeSpan.Parse(evtLoginStr).TotalMinutes / 5));
                }
                else
                {
                    // Every other reason, ManualPassUseOvertimeWithInactiveSchema included, runs
                    // the absence from the logout, rounded to 5 minutes, to the scheduled end.
                    tblEventAbsence.startTime = TimeSpan.FromMinutes(5 * Math.Round(TimeSpan.Parse(evtLogoutStr).TotalMinutes / 5));
                    tblEventAbsence.stopTime = TimeSpan.Parse(evtEndStr);
                }

                absenceTimeInMinutes = DateHelper.GetTimeInMinutesFromTimeSpanForStaffTimer(TimeSpan.Parse(tblEventAbsence.startTime.ToString()), TimeSpan.Parse(tblEventAbsence.stopTime.ToString()));
                // The minutes are negated so the user's overtime balance is reduced, booked with
                // type 2.
                UM.CreateOrUpdateOvertime(item.FkUserId, eventId, -absenceTimeInMinutes, 2);

                tblEventAbsence.tblEvent.pkId = eventId;
                tblEventAbsence.isWholeEvent = false;
                tblEventAbsence.hadOriginEvent = false;
                tblEventAbsence.timeInMinutes = absenceTimeInMinutes;
                SchemaManager.Instance.UpdateEventAddAbsence(tblEventAbsence);

                // log
                LogManager.LogStaffTimerUseOvertime(item, reason, absenceTimeInMinutes);
            }
            catch (Exception Ex)
            {
                var user = Util.RetriveCurrentWebUser();
                // Logged under the name "CreateOvertimeForStaffTimer", not this method's name.
                DataAccessLayer.DBErrorLog.Log(user, "CreateOvertimeForStaffTimer", eventId, Ex);

                return false;
            }
            return true;
        }

        /// <summary>
        /// Adds a sick absence from the logout time, rounded to 5 minutes, to the event's scheduled
        /// end.
        /// </summary>
        public bool AddSickLeaveOnStaffTimer(tblStaffTime item, int reason, string eventId, string currentUserId)
        {
            try
            {
                // Reasons other than the two sick-pass values leave the absence id at 0.
                int sickAbsenceType = 0;

                tblEvent evt = SchemaManager.Instance.RetriveEventWithEventType(eventId);

                if (evt == null)
                    return false;

                switch (reason)
                {
                    case (int)FlexGlidtidEnum.ManualPassSickWithLogin:
                        sickAbsenceType = 3; // jobb, skriv till ixnerix
                        break;
                    case (int)FlexGlidtidEnum.ManualPassSickWithLogout:
                        sickAbsenceType = 1; // bara reportera bort
                        break;
                }

                string evtEndStr = evt.WorkEndDateTime.ToShortTimeString();
                string evtLogoutStr = "";
                if(item.DateOut.HasValue)
                     evtLogoutStr = item.DateOut.Value.ToShortTimeString();
                else
                {
                    DateTime date = DateTime.Now;
                    // With no out-time, the current time rounded down to the minute is used;
                    // TimeSpan.ToString gives "hh:mm:ss", which TimeSpan.Parse reads back.
                    evtLogoutStr = new TimeSpan(date.Hour, date.Minute, 0).ToString();
                }

                int sickTimeInMinutes = 0;

                tblEventAbsence tblEventAbsence = new tblEventAbsence()
                {
                    tblAbsence = new tblAbsence { pkId = sickAbsenceType },
                    tblEvent = new tblEvent { pkId = eventId },
                    startTime = TimeSpan.FromMinutes(5 * Math.Round(TimeSpan.Parse(evtLogoutStr).TotalMinutes / 5)),
                    stopTime = TimeSpan.Parse(evtEndStr),
                    isWholeEvent = false,
                    hadOriginEvent = false
                };

                sickTimeInMinutes = DateHelper.GetTimeInMinutesFromTimeSpanForStaffTimer(TimeSpan.Parse(tblEventAbsence.startTime.ToString()), TimeSpan.Parse(tblEventAbsence.stopTime.ToString()));
                tblEventAbsence.timeInMinutes = sickTimeInMinutes;
                SchemaManager.Instance.UpdateEventAddAbsence(tblEventAbsence);

                // log
                LogManager.LogStaffTimerAddSickLeave(item, reason, sickTimeInMinutes);
            }
            catch (Exception Ex)
            {
                var user = Util.RetriveCurrentWebUser();
                DataAccessLayer.DBErrorLog.Log(user, "AddSickLeaveOnStaffTimer", eventId, Ex);

                return false;
            }
            return true;
        }

        /// <summary>
        /// Toggles a break on the user's open stamp, returning a Swedish message for display
        /// through reason.
        /// </summary>
        public bool AddBreakOnStaffTimer(Ixnerix.DataAccessLayer.tblUsers cUser, out string reason)
        {
            reason = "";

            try
            {
                tblStaffTime loggedIn = IsUserLoggedIn(cUser.pkId);

                if (loggedIn != null)
                {
                    // The data layer returns a code: 0 starts a break and 1 ends one. Any other
                    // value falls through to the generic error message and false.
                    int slask = DataAccessLayer.StaffTimer.Manager.Instance.AddBreakOnStaffTimer(loggedIn, cUser.pkId);
                    if(slask == 0)
                    {
                        reason = "Du har påbörjat din rast, glöm ej att registrera när du börjar jobba igen.";
                        return true;
                    }
                    else if (slask == 1)
                    {
                        reason = "Du har avslutat din rast";
                        return true;
                    }
                }
                else
                {
                    // Users without an open stamp get this message and false without a database
                    // write.
                    reason = "Du måste vara instämplad på ett pass för att registrera rast";
                    return false;
                }
            }
            catch (Exception Ex)
            {
                var user = Util.RetriveCurrentWebUser();
                Ixnerix.DataAccessLayer.DBErrorLog.Log(user, "addBreakOnStaffTimer", Ex, cUser.pkId);
            }
            // Reached after an exception or after an unrecognised break code.
            reason = "Något gick fel, ladda om sida och prova igen. Ifall felet återstår kontakta supporten.";
            return false;
        }

        public int IsOnStaffTimerBreak(string staffTime)
        {
            return DataAccessLayer.StaffTimer.Manager.Instance.IsOnStaffTimerBreak(staffTime);
        }

        /// <summary>
        /// Toggles a break only when the user's open stamp is the given one. It returns the data
        /// layer's code, or -1 when the user is not logged in or has a different stamp open.
        /// </summary>
        public int AddBreakWhileLoggedIn(string staffTimeId, string userId)
        {
            tblStaffTime loggedIn = IsUserLoggedIn(userId);
            if (loggedIn != null && loggedIn.pkId == staffTimeId)
            {
                return DataAccessLayer.StaffTimer.Manager.Instance.AddBreakOnStaffTimer(loggedIn, userId);
            }

            return -1;
        }

        #endregion


    }
}
