/*
 * Works out which union deal applies to an event and which OB periods of that deal fall in the
 * event's working time. GetFkUnionDealId picks the deal.
 * GetObListFromDateTimeAndUnionIdWithBreakCheckAndCacheCheck caches results per company, event and
 * five-minute slot, and on a miss calls GetOBListFromDateTimeAndUnionIdWithBreakCheck, which cuts
 * the shift into sub-windows around the break and any partial absence. Each sub-window goes to
 * GetOBListFromDateTimeAndUnionId, which filters a month-wide set of tblOBValues that
 * GetOBListForPeriod caches and GetOBListFromDateTimeAndUnionIdFromCacheOrDB loads, then turns the
 * overlapping rows into EventOB entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixnerix.Common;
using System.Transactions;

namespace Ixnerix.DataAccessLayer.Salary
{
    public class OBHelper
    {
        private static OBHelper _instance = new OBHelper();
        private OBHelper()
        {
        }

        public static OBHelper Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Returns the first union deal id found, going from the most specific source to the
        /// broadest: the event's user, the user's employee group, the schema, the schema's station,
        /// and last the station's company. A missing link skips its levels. The result is -1 only
        /// when neither user level has a deal and the schema chain does not reach a company.
        /// </summary>
        public int GetFkUnionDealId(tblEvent evt)
        {
            //Så man först kollar om användaren har en fackavtal satt, om inte kollar man på befattnings gruppen om den har en
            //fackavtal satt, om inte kollar man på schemat, sedan stationen som schemat tillhör och till sist stationens företag

            int fkUnionDealId = -1;

            if (evt.tblUsers != null)
            {
                if (evt.tblUsers.FkUnionDealId != null)
                {
                    return (int)evt.tblUsers.FkUnionDealId;
                }
            }

            if (evt.tblUsers != null && evt.tblUsers.tblEmployeeGroup != null)
            {
                if (evt.tblUsers.tblEmployeeGroup.FkUnionDealId != null)
                {
                    return (int)evt.tblUsers.tblEmployeeGroup.FkUnionDealId;
                }
            }

            if (evt.tblSchema != null)
            {
                if (evt.tblSchema.FkUnionDealId != null)
                {
                    return (int)evt.tblSchema.FkUnionDealId;
                }
            }

            if (evt.tblSchema != null && evt.tblSchema.tblStation != null)
            {
                if (evt.tblSchema.tblStation.FkUnionDealId != null)
                {
                    return (int)evt.tblSchema.tblStation.FkUnionDealId;
                }
            }

            if (evt.tblSchema != null && evt.tblSchema.tblStation != null && evt.tblSchema.tblStation.tblCompany != null)
            {
                return (int)evt.tblSchema.tblStation.tblCompany.fkUnionDealId;
            }

            return fkUnionDealId;
        }

        /// <summary>
        /// Reads every OB type linked to the given deal in a short-lived context; ToList runs the
        /// query before disposal, and an id with no deal gives an empty list.
        /// </summary>
        public List<tblUnionDealOBType> ListObValuesFromUnionDeal(int fkUnionDealId)
        {
            List<tblUnionDealOBType> lstObTypes;
            using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
            {
                lstObTypes = ent.tblUnionDealOBType.Where(obType => obType.tblUnionDeal.pkId == fkUnionDealId).ToList();
            }
            return lstObTypes;
        }

        /// <summary>
        /// For each raw OB period, asks DateHelper for the overlapping minutes and the overlapping
        /// start and end with the window, and keeps the period only when the minutes are positive
        /// and the bounds exist; input order is kept.
        /// </summary>
        private List<EventOB> GetOBListFromOBValuesList(DateTime dateStart, DateTime dateEnd, List<tblOBValues> obvaluelist)
        {
            List<EventOB> eventOBs = new List<EventOB>();
            foreach (tblOBValues obval in obvaluelist)
            {
                DateTime[] eventdateTime = new DateTime[] { dateStart, dateEnd };
                DateTime[] obdateTime = new DateTime[] { obval.startDate, obval.endDate };
                Int32 minutes = 0;

                minutes = (Int32)DateHelper.GetOverlapingMinutes(eventdateTime, obdateTime);
                DateTime[] overlapDateTimes = DateHelper.GetOverlappingDateTimes(dateStart, dateEnd, obval.startDate, obval.endDate);

                if (minutes > 0 && overlapDateTimes != null)
                {
                    // The export names for every payroll target are copied alongside the value and
                    // flags; StartDate and EndDate are the clipped overlap, not the OB period's
                    // own bounds.
                    eventOBs.Add(new EventOB()
                    {
                        name = obval.tblUnionDealOBType.obName,
                        vismaName = obval.tblUnionDealOBType.vismaName,
                        paXMLName = obval.tblUnionDealOBType.paXMLName,
                        hogiaName = obval.tblUnionDealOBType.hogiaName,
                        personecName = obval.tblUnionDealOBType.personecName,
                        compValue = obval.compValue,
                        minutes = minutes,
                        isPercent = obval.isPercent,
                        isHoliday = obval.isHoliday,
                        holidayName = obval.description,
                        fkOBType = obval.tblUnionDealOBType.pkId,
                        StartDate = overlapDateTimes[0],
                        EndDate = overlapDateTimes[1]
                    });
                }
            }
            return eventOBs;
        }
        /// <summary>
        /// Reads raw OB periods that overlap the window. Returns null if the read fails,
        /// after logging the error.
        /// </summary>
        public List<tblOBValues> GetOBListFromDateTimeAndUnionIdFromCacheOrDB(DateTime dateStart, DateTime dateEnd, int fkUnionDealId)
        {
            List<tblOBValues> lstOb;
            try
            {
                // ReadUncommitted keeps the read from waiting on rows locked by writers, so rows
                // not yet committed may be seen. No cache is consulted in this method;
                // GetOBListForPeriod does the caching.
                using (var t = new TransactionScope(TransactionScopeOption.Required, new TransactionOptions() { IsolationLevel = System.Transactions.IsolationLevel.ReadUncommitted }))
                {
                    // Include loads each row's OB type and deal with it, so
                    // GetOBListFromOBValuesList can read tblUnionDealOBType after this context is
                    // disposed.
                    using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        // Every period that overlaps the window is returned, including one that
                        // starts before the window and reaches into it.
                        lstOb = ent.tblOBValues.Include("tblUnionDealOBType").Include("tblUnionDealOBType.tblUnionDeal").Where(o => o.tblUnionDealOBType.tblUnionDeal.pkId == fkUnionDealId
                        && o.endDate >= dateStart
                        && o.startDate <= dateEnd)
                        .ToList();
                    }
                }

            }
            catch (Exception ex)
            {
                lstOb = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "GetOBListFromDateTimeAndUnionIdFromCacheOrDB", ex, dateStart, dateEnd, Util.RetriveCurrentWebUser().CompanyId, fkUnionDealId);
            }
            return lstOb;
        }

        /// <summary>
        /// The cache key holds only the company, the event id and the current five-minute slot, so
        /// within one slot a later call for the same event gets the stored list even if the dates,
        /// break or deal differ.
        /// </summary>
        public List<EventOB> GetObListFromDateTimeAndUnionIdWithBreakCheckAndCacheCheck(tblEvent evt, DateTime dateStart, DateTime dateEnd, DateTime? BreakStart, DateTime? BreakEnd, int fkUnionDealId, string companyId, bool isForAbsenceOB)
        {
            DateTime now = DateTime.Now;
            TimeSpan interval = TimeSpan.FromMinutes(5);
            // Rounds now up to the next five-minute boundary with integer division on ticks:
            // 10:02:30 becomes 10:05:00, while exactly 10:05:00 stays as it is.
            var roundedNowToFiveMinutes = new DateTime((now.Ticks + interval.Ticks - 1) / interval.Ticks * interval.Ticks);
            string key = string.Concat("GetObListFromDateTimeAndUnionIdWithBreakCheckAndCacheCheck_", companyId, "_", evt.pkId, "_", roundedNowToFiveMinutes);
            List<EventOB> lstOb = CacheManager.RetriveCache(key) as List<EventOB>;


            // Absence calculations always skip the cache and are never stored, so their results
            // are never returned to a normal OB call, and the reverse does not happen either.
            if (lstOb == null || isForAbsenceOB)
            {
                // Drops every cached list whose key starts with this company and event, including
                // lists from earlier slots, before it recomputes.
                CacheManager.DeleteCacheStartsWith("GetObListFromDateTimeAndUnionIdWithBreakCheckAndCacheCheck_" + companyId + "_" + evt.pkId);
                lstOb = GetOBListFromDateTimeAndUnionIdWithBreakCheck(evt, dateStart, dateEnd, BreakStart, BreakEnd, fkUnionDealId, isForAbsenceOB);
                if (!isForAbsenceOB)
                {
                    CacheManager.CreateCache(key, lstOb);
                }
            }

            return lstOb;
        }

        /// <summary>
        /// Break and standby-break events give nothing. A partial absence, or a call with
        /// isForAbsenceOB, splits the window around the break and the absence, and each sub-window
        /// is looked up separately through GetOBListFromDateTimeAndUnionId.
        /// </summary>
        public List<EventOB> GetOBListFromDateTimeAndUnionIdWithBreakCheck(tblEvent evt, DateTime dateStart, DateTime dateEnd, DateTime? BreakStart, DateTime? BreakEnd, int fkUnionDealId, bool isForAbsenceOB)
        {
            List<EventOB> eventOBValueList = new List<EventOB>();
            List<EventOB> eventOBValueListTmp2 = new List<EventOB>();

            DateTime sceduleDateStart = dateStart;
            DateTime sceduleDateEnd = dateEnd;
            bool absenceFall = false;


            //Om vi har att göra med raster infa vi vid så kollar vi inte några andra tider
            if (evt.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.BreakTimes || evt.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.StandbyBreak)
            {
                return eventOBValueList;
            }


            //Om vi har att göra med frånvaro vid så kollar vi ifall den heldag eller delvis som vi använde antingen starttid eller sluttid vid bruk av frånvaro
            //endast en av id används åt gången
            if (!isForAbsenceOB)
            {
                // Only the first absence row of the event is checked; an absence that covers the
                // whole event leaves no OB.
                if (evt.tblEventAbsence != null && evt.tblEventAbsence.Count() > 0 && evt.tblEventAbsence.FirstOrDefault() != null && evt.tblEventAbsence.FirstOrDefault().tblAbsence != null)
                {
                    if (evt.tblEventAbsence.FirstOrDefault().isWholeEvent)
                    {
                        return eventOBValueList;
                    }
                    else
                    {
                        absenceFall = true;

                        // If either absence time is missing, the absence window keeps dateStart
                        // and dateEnd as its bounds.
                        if (evt.tblEventAbsence.FirstOrDefault().startTime != null)
                        {
                            if (evt.tblEventAbsence.FirstOrDefault().stopTime != null)
                            {
                                // Absence times are times of day, so they are placed on the
                                // window's dates and moved by a day when they fall outside the
                                // work period. Example: work 22:00 to 06:00 and absence 01:00 to
                                // 03:00. The start lands at 01:00 on the first date, which is
                                // before 22:00, so it moves to 01:00 the next day. The stop lands
                                // at 03:00 on the second date and stays.
                                sceduleDateStart = dateStart.Date + evt.tblEventAbsence.FirstOrDefault().startTime.Value;
                                if (sceduleDateStart < evt.WorkStartDateTime)
                                {
                                    sceduleDateStart = sceduleDateStart.AddDays(1);
                                }
                                sceduleDateEnd = dateEnd.Date + evt.tblEventAbsence.FirstOrDefault().stopTime.Value;
                                if (sceduleDateEnd > evt.WorkEndDateTime)
                                {
                                    sceduleDateEnd = sceduleDateEnd.AddDays(-1);
                                }
                                // An absence that spans exactly the work period is handled like a
                                // whole-event absence.
                                if (sceduleDateStart == evt.WorkStartDateTime && sceduleDateEnd == evt.WorkEndDateTime)
                                {
                                    return eventOBValueList;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // For an absence calculation the whole given window is the absence, so
                // sceduleDateStart and sceduleDateEnd keep the window's bounds.
                absenceFall = true;
            }



            //KOntrollerar val av datum och tider med hänsyn till raster
            //Om inte raster finns för schemat
            if (BreakStart == null && !absenceFall)
            {
                // With no break and no absence, the whole window is looked up at once.
                eventOBValueList = GetOBListFromDateTimeAndUnionId(dateStart, dateEnd, fkUnionDealId);
            }
            //Om frånvaro finns kontrolleras tiderna utanför frånvaron med hänsyn till raster
            else if (absenceFall)
            {
                // Taken when there is no break, or when the absence starts at or before the break
                // start.
                if (BreakStart == null || sceduleDateStart <= BreakStart.Value)
                {
                    if (isForAbsenceOB)
                    {
                        if (BreakStart != null && BreakEnd != null)
                        {
                            // The window minus the break: the parts before and after the break are
                            // looked up separately and joined with Union.
                            List<EventOB> eventOBValueListTmpAbsence = GetOBListFromDateTimeAndUnionId(dateStart, BreakStart.Value, fkUnionDealId);
                            List<EventOB> eventOBValueListTmpAbsence2 = GetOBListFromDateTimeAndUnionId(BreakEnd.Value, dateEnd, fkUnionDealId);
                            eventOBValueList = eventOBValueListTmpAbsence.Union(eventOBValueListTmpAbsence2).ToList();
                        }
                        else
                        {
                            eventOBValueList = GetOBListFromDateTimeAndUnionId(dateStart, dateEnd, fkUnionDealId);
                        }
                    }
                    else
                    {
                        // The absence begins at the window start, so OB counts only from the
                        // absence's end onward, and the break is skipped when there is one.
                        if (dateStart == sceduleDateStart)
                        {

                            if (BreakStart != null && BreakEnd != null)
                            {
                                // The absence ends before the break, so OB runs from the absence
                                // end to the break start and then from the break end to the work
                                // end.
                                if (sceduleDateEnd < BreakStart)
                                {
                                    List<EventOB> eventOBValueListTmp = GetOBListFromDateTimeAndUnionId(sceduleDateEnd, BreakStart.Value, fkUnionDealId);
                                    eventOBValueListTmp2 = GetOBListFromDateTimeAndUnionId(BreakEnd.Value, evt.WorkEndDateTime, fkUnionDealId);
                                    eventOBValueList = eventOBValueListTmp.Union(eventOBValueListTmp2).ToList();
                                }
                                else if (sceduleDateEnd >= BreakStart && sceduleDateEnd <= BreakEnd)
                                {
                                    // The absence ends inside the break, so only the time after
                                    // the break counts.
                                    eventOBValueList = GetOBListFromDateTimeAndUnionId(BreakEnd.Value, evt.WorkEndDateTime, fkUnionDealId);
                                }
                                else
                                {
                                    // The absence ends after the break, so OB runs from the
                                    // absence end to the window end.
                                    eventOBValueList = GetOBListFromDateTimeAndUnionId(sceduleDateEnd, dateEnd, fkUnionDealId);
                                }
                            }
                            else
                            {
                                eventOBValueList = GetOBListFromDateTimeAndUnionId(sceduleDateEnd, dateEnd, fkUnionDealId);

                            }
                        }
                        else if (evt.WorkStartDateTime != sceduleDateStart && evt.WorkEndDateTime != sceduleDateEnd)
                        {
                            // The absence lies strictly inside the work period, so the time before
                            // it and the time after it are looked up; AddRange appends the second
                            // list without merging.
                            eventOBValueList = GetOBListFromDateTimeAndUnionId(evt.WorkStartDateTime, sceduleDateStart, fkUnionDealId);
                            eventOBValueList.AddRange(GetOBListFromDateTimeAndUnionId(sceduleDateEnd, evt.WorkEndDateTime, fkUnionDealId));
                        }
                        else
                        {
                            // Otherwise the absence runs to the work end, and only the time before
                            // it counts.
                            eventOBValueList = GetOBListFromDateTimeAndUnionId(dateStart, sceduleDateStart, fkUnionDealId);
                        }
                    }
                }
                else if (BreakEnd != null && sceduleDateStart <= BreakEnd.Value)
                {
                    // BreakStart is set here and the absence starts inside the break, so a normal
                    // OB call counts only the time before the break.
                    if (isForAbsenceOB)
                    {
                        if (BreakStart != null)
                        {
                            List<EventOB> eventOBValueListTmpAbsence = GetOBListFromDateTimeAndUnionId(dateStart, BreakStart.Value, fkUnionDealId);
                            List<EventOB> eventOBValueListTmpAbsence2 = GetOBListFromDateTimeAndUnionId(BreakEnd.Value, dateEnd, fkUnionDealId);
                            eventOBValueList = eventOBValueListTmpAbsence.Union(eventOBValueListTmpAbsence2).ToList();
                        }
                        else
                        {
                            eventOBValueList = GetOBListFromDateTimeAndUnionId(dateStart, dateEnd, fkUnionDealId);
                        }
                    }
                    else
                    {
                        eventOBValueList = GetOBListFromDateTimeAndUnionId(dateStart, BreakStart.Value, fkUnionDealId);
                    }
                    // The time after the absence is added when the absence ends before the work
                    // end.
                    if (evt.WorkEndDateTime != sceduleDateEnd)
                    {
                        eventOBValueList.AddRange(GetOBListFromDateTimeAndUnionId(sceduleDateEnd, evt.WorkEndDateTime, fkUnionDealId));
                    }
                }
                else if (BreakEnd != null)
                {
                    // The absence starts after the break ends. OB counts the time before the
                    // break, plus the time after the break up to the absence start, or up to the
                    // window end for an absence calculation.
                    List<EventOB> eventOBValueListTmp = GetOBListFromDateTimeAndUnionId(dateStart, BreakStart.Value, fkUnionDealId);
                    if (isForAbsenceOB)
                    {
                        eventOBValueListTmp2 = GetOBListFromDateTimeAndUnionId(BreakEnd.Value, dateEnd, fkUnionDealId);
                    }
                    else
                    {
                        eventOBValueListTmp2 = GetOBListFromDateTimeAndUnionId(BreakEnd.Value, sceduleDateStart, fkUnionDealId);
                    }
                    eventOBValueList = eventOBValueListTmp.Union(eventOBValueListTmp2).ToList();
                    // The remainder after the absence is added only when the absence lies strictly
                    // inside the work period.
                    if (evt.WorkStartDateTime != sceduleDateStart && evt.WorkEndDateTime != sceduleDateEnd)
                    {
                        eventOBValueList.AddRange(GetOBListFromDateTimeAndUnionId(sceduleDateEnd, evt.WorkEndDateTime, fkUnionDealId));

                    }
                }
            }
            else if (BreakEnd != null)
            {
                // There is no absence but there is a break, so the window minus the break is
                // looked up as two parts joined with Union.
                List<EventOB> eventOBValueListTmp = GetOBListFromDateTimeAndUnionId(dateStart, BreakStart.Value, fkUnionDealId);
                eventOBValueListTmp2 = GetOBListFromDateTimeAndUnionId(BreakEnd.Value, dateEnd, fkUnionDealId);
                eventOBValueList = eventOBValueListTmp.Union(eventOBValueListTmp2).ToList();
            }

            // With a break start but no break end, and no absence, no branch matches and the list
            // stays empty.
            return eventOBValueList;
        }

        /// <summary>
        /// Keeps the cached month periods that overlap the window or fully cover it, then clips
        /// each one to the window through GetOBListFromOBValuesList.
        /// </summary>
        public List<EventOB> GetOBListFromDateTimeAndUnionId(DateTime dateStart, DateTime dateEnd, int fkUnionDealId)
        {
            List<tblOBValues> tmpLstOb = GetOBListForPeriod(dateStart, dateEnd, fkUnionDealId).Where(o => (o.endDate > dateStart && o.startDate < dateEnd)
                                                                                   || (o.startDate <= dateStart && o.endDate >= dateEnd))
                                                                           .ToList();

            //Systemet returnerar en lista med EventOB typer för använding i Event modulen.
            return GetOBListFromOBValuesList(dateStart, dateEnd, tmpLstOb);

        }

        /// <summary>
        /// Metoden hämtar en hel månads OB Värden att använda oss av från cache om sådan finns, annars hämtas den från databasen.
        /// </summary>
        /// <param name="dateStart">Startdatum</param>
        /// <param name="dateEnd">Slutdatum</param>
        /// <param name="fkUnionDealId">ID för det fackavtal som ska användas</param>
        /// <returns></returns>
        public List<tblOBValues> GetOBListForPeriod(DateTime dateStart, DateTime dateEnd, int fkUnionDealId)
        {
            // The cache holds whole months, from the first day of dateStart's month to the first
            // day of the month after dateEnd.
            DateTime monthStart = new DateTime(dateStart.Year, dateStart.Month, 1);

            // The month after dateEnd keeps dateEnd's year, so a December dateEnd gives 1 January
            // of the same year, which is earlier than monthStart, and one year is added. Example:
            // a window from 20 to 31 December becomes 1 December to 1 January of the next year.
            DateTime monthEnd = new DateTime(dateEnd.Year, dateEnd.AddMonths(1).Month, 1);
            if (monthEnd < monthStart)
            {
                monthEnd = monthEnd.AddYears(1);
            }

            // The key names the start month, plus the end month when the two months differ; a
            // window from March into April gives the form year_3-year_4, followed by the deal id.
            string keyName = dateStart.Year.ToString() + "_" + dateStart.Month.ToString();
            if (dateStart.Month != dateEnd.Month)
            {
                keyName += "-" + dateEnd.Year.ToString() + "_" + dateEnd.Month.ToString();
            }

            string key = string.Concat("GetOBListFromDateTimeAndUnionId_", keyName, "_", fkUnionDealId);
            List<tblOBValues> lstOb = CacheManager.RetriveCache(key) as List<tblOBValues>;


            // On a miss the whole month range is loaded and stored under the key, so later windows
            // in the same months and deal reuse it.
            if (lstOb == null)
            {
                lstOb = GetOBListFromDateTimeAndUnionIdFromCacheOrDB(monthStart, monthEnd, fkUnionDealId);
                CacheManager.CreateCache(key, lstOb);
            }

            return lstOb;
        }
    }
}
