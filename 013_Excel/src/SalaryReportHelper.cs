/*
 * Turns schedule events into hour figures for salary spreadsheets. GetSalaryListFromEventList
 * groups events by union deal into UnionDealList objects. Each carries the deal's OB types and the
 * class and addon types its events use. These lists seed the columns that
 * GetTotalHoursFromEventList, GetHoursFromEventForExcel and GetHoursFromEventForNewExcel fill with
 * OB, class, addon, absence, break and flex hours, and per-event HoursFromEventForExcel results
 * can be summed with GetTotalHoursFromEventForExcelList. GetOBValue works on its own, giving OB
 * minutes per rule for one event while weighing overlapping holidays, and flex history is read
 * only when both the company's UseFlex setting and the user's HasFlex flag are on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Ixnerix.DataAccessLayer;
using Ixnerix.Common;
using CommonHelper;
using System.Data;
using Ixnerix.BusinessLogic;
using IxbeDex;

/// <summary>
/// Summary description for SalaryReportHelper
/// </summary>
public class SalaryReportHelper
{
	/// <summary>
	/// Every member is static, so an instance holds no state.
	/// </summary>
	public SalaryReportHelper()
	{
        
	}

    /// <summary>
    /// Get all OB Value
    /// </summary>
    /// <param name="_event">tblEvent</param>
    /// <param name="ruleList">List(tblRules)</param>
    /// <returns></returns>
    public static Dictionary<RuleHelper.RuleListItem, decimal> GetOBValue(tblEvent _event, List<tblRules> ruleList)
    {
        // Gets one entry per rule that the loop reaches, keyed by the rule item; a rule that
        // yields nothing still gets 0.
        var result = new Dictionary<RuleHelper.RuleListItem, decimal>();
        DateTime startDate = new DateTime();
        DateTime endDate = new DateTime();

        // Fills startDate and endDate by ref; this window drives both the holiday lookup and the
        // overlap test below.
        RuleHelper.GetRealStartAndEndTimeForEvent(_event, ref startDate, ref endDate);

        //Get Holidays of this day
        var holidays = SchemaManager.Instance.ListHolidaysFromCompanyIdAndDate(CurrentCompany.GetCompany().pkId, startDate, endDate);
        // Declared outside the rule loop and assigned only when a night event falls on more than
        // one holiday, so a later rule can pass the holiday picked for an earlier rule; otherwise
        // it stays null.
        tblHolidays priorityHoliday = null;


        //Getting current ruleset for that day and order it by descending priority 
        List<RuleHelper.RuleListItem> finalRuleList = RuleHelper.GetCurrenRuletList(ruleList, _event.dateStart).OrderByDescending(r => r.item.Priority).ToList();

        // Times of day taken from the event type; .Value throws InvalidOperationException when
        // either is null, so both must be set.
        var dateStart = _event.tblEventType.TimeStart.Value;
        var dateEnd = _event.tblEventType.TimeEnd.Value;

        // Passed by ref so the window can be adjusted when the event has an absence, before any
        // rule uses it.
        RuleHelper.SetRealEventTimeIfAbsenceExist(_event, ref dateStart, ref dateEnd);

        // Holds keys made by concatenating the event's pkId with a rule name, recorded whenever a
        // holiday with useOnlyHolidayCompForThisDay is visited.
        List<string> lastRuleList = new List<string>();

        // Starts as the event type's TimeUnit, but it is declared outside the loop, so a value set
        // in the holiday step for one rule carries into the next rule unless it is reassigned.
        int timeUnit = _event.tblEventType.TimeUnit;

        foreach (var rule in finalRuleList)
        {
            decimal minutes = 0;
            // With no holidays in the window, every rule goes to the plain branch further down,
            // which only checks whether the rule is enabled on the event's weekday.
            if(holidays != null && holidays.Count > 0)
            {
                // A key matches only when a later, lower-priority rule has the same name as an
                // earlier rule that met a comp-only holiday; the break then ends the whole rule
                // loop, so that rule and every rule after it get no entry in the result.
                if (lastRuleList.Contains(_event.pkId + rule.item.Name))
                {
                    break;
                }
                bool useHolidayComp = false;
                // Re-read for each rule so every rule starts from the same window.
                RuleHelper.GetRealStartAndEndTimeForEvent(_event, ref startDate, ref endDate);
                tblHolidays tHoliday = null;
                decimal decToInt = 0;
                foreach (var holiday in holidays)
                {
                    if (holiday.useOnlyHolidayCompForThisDay)
                    {
                        // Added for every comp-only holiday the scan visits, even one that does
                        // not overlap or is not linked to this rule.
                        lastRuleList.Add(_event.pkId + rule.item.Name);
                    }

                    var hp = new DateTime[] { startDate, endDate };
                    // Gives the minutes shared by the event window and the holiday window; a
                    // holiday with a null start or end makes .Value throw.
                    decToInt = DateHelper.GetOverlapingMinutes(hp, new DateTime[] { holiday.startDateTime.Value, holiday.endDateTime.Value });

                    if (decToInt > 0)
                    {
                        // The first overlapping holiday that lists this rule in tblHolidayRule is
                        // chosen and the scan stops; overlapping holidays not linked to the rule
                        // are passed over.
                        if (holiday.tblHolidayRule.Where(hr => hr.FkRuleId == rule.item.pkId).ToList().Count > 0)
                        {
                            if (holiday.useOnlyHolidayCompForThisDay)
                            {
                                // For a comp-only holiday the overlap minutes replace the time
                                // unit, e.g. 120 overlapping minutes give 120. The overlap must be
                                // a whole number, since Int32.Parse rejects text such as "90.5".
                                timeUnit = Int32.Parse(decToInt.ToString());
                            }
                            else
                            {
                                // Resets the time unit so that an overlap value left by an earlier
                                // rule does not carry into this one.
                                timeUnit = _event.tblEventType.TimeUnit;
                            }

                            tHoliday = holiday;
                            break;
                        }
                    }
                }
                if(tHoliday != null)
                {
                    // Only a matched holiday can turn comp-only handling on; without one the flag
                    // stays false.
                    useHolidayComp = tHoliday.useOnlyHolidayCompForThisDay;
                }
                var priorityHoliday2 = tHoliday;

                if (priorityHoliday2 != null)
                {
                    // Night-shift test: the end is before the start and is not exactly midnight.
                    // For 22:00 to 06:00 this branch runs; 22:00 to 00:00 has its end at midnight
                    // and goes to the day branch.
                    if (_event.tblEventType.TimeEnd < _event.tblEventType.TimeStart && _event.tblEventType.TimeEnd != new TimeSpan(0, 0, 0))
                    {
                        if (holidays.Count > 1)
                        {
                            // With several holidays, the matched one also becomes the holiday
                            // passed for the part before midnight below.
                            priorityHoliday = priorityHoliday2;
                        }

                        // When the event does not begin at the holiday start, the shift is split
                        // at midnight: 00:00 to dateEnd is counted with the matched holiday, and
                        // dateStart to 00:00 is counted separately.
                        if (_event.dateStart != priorityHoliday2.startDateTime)
                        {
                            minutes += RuleHelper.GetEventTimeForThisRule(null, null, new TimeSpan(0, 0, 0), dateEnd, timeUnit, rule, _event, priorityHoliday2);

                            if (!priorityHoliday2.useOnlyHolidayCompForThisDay)
                            {
                                // The part before midnight uses priorityHoliday, which is null
                                // unless it was set above for this rule or an earlier one.
                                minutes += RuleHelper.GetEventTimeForThisRule(null, null, dateStart, new TimeSpan(0, 0, 0), timeUnit, rule, _event, priorityHoliday);
                            }
                            else
                            {
                                // For a comp-only holiday the part before midnight gets the rest
                                // of the time unit, e.g. a TimeUnit of 480 with 360 overlap
                                // minutes leaves 120.
                                minutes += RuleHelper.GetEventTimeForThisRule(null, null, dateStart, new TimeSpan(0, 0, 0), _event.tblEventType.TimeUnit - timeUnit, rule, _event, priorityHoliday2);
                            }
                        }
                        else
                        {
                            // The event starts exactly at the holiday start, so the whole shift is
                            // counted with the holiday.
                            minutes += RuleHelper.GetEventTimeForThisRule(null, null, dateStart, dateEnd, timeUnit, rule, _event, priorityHoliday2);
                        }
                    }
                    else
                    {
                        if (!useHolidayComp)
                        {
                            if (_event.dateStart != priorityHoliday2.startDateTime)
                            {
                                // A day event that does not start at the holiday start is counted
                                // only when the rule is enabled on that weekday, and with
                                // priorityHoliday rather than the matched holiday.
                                if (RuleHelper.CheckIfRuleIsEnabled(_event.dateStart.DayOfWeek, rule))
                                {
                                    minutes += RuleHelper.GetEventTimeForThisRule(null, null, dateStart, dateEnd, timeUnit, rule, _event, priorityHoliday);
                                }
                            }
                            else
                            {
                                minutes += RuleHelper.GetEventTimeForThisRule(null, null, dateStart, dateEnd, timeUnit, rule, _event, priorityHoliday2);
                            }
                        }
                        else
                        {
                            // A comp-only day is split at the whole hour of the holiday start:
                            // time before that hour is counted without a holiday, time after it
                            // with the holiday. A holiday starting at 12:30 on a 06:00 to 18:00
                            // event splits at 12:00, because the minutes are dropped.
                            minutes += RuleHelper.GetEventTimeForThisRule(null, null, dateStart, new TimeSpan(priorityHoliday2.startDateTime.Value.Hour, 0, 0), timeUnit, rule, _event, null);
                            minutes += RuleHelper.GetEventTimeForThisRule(null, null, new TimeSpan(priorityHoliday2.startDateTime.Value.Hour, 0, 0), dateEnd, timeUnit, rule, _event, priorityHoliday2);
                        }
                    }
                }
                else
                {
                    if (RuleHelper.CheckIfRuleIsEnabled(_event.dateStart.DayOfWeek, rule) && !useHolidayComp)
                    {
                        // Uses the event type's full TimeUnit rather than timeUnit, which may
                        // still hold an overlap from an earlier rule.
                        minutes += RuleHelper.GetEventTimeForThisRule(null, null, dateStart, dateEnd, _event.tblEventType.TimeUnit, rule, _event, priorityHoliday);
                    }
                }
            }
            else
            {
                // No holidays at all, so only the weekday check applies.
                if (RuleHelper.CheckIfRuleIsEnabled(_event.dateStart.DayOfWeek, rule))
                { 
                    minutes += RuleHelper.GetEventTimeForThisRule(null, null, dateStart, dateEnd, timeUnit, rule, _event, priorityHoliday);
                }
            }

            result.Add(rule, minutes);

        }

        return result;
    }

    /// <summary>
    /// Sums per-event results into one: scalar fields are added and the three dictionaries are
    /// merged by key, and an empty list gives zeros and empty dictionaries. Every item needs
    /// OBList, EventClassList and AbsenceList set, since each is enumerated.
    /// GetHoursFromEventForNewExcel sets all three, while GetHoursFromEventForExcel leaves
    /// EventClassList and TotalTime unset.
    /// </summary>
    public static HoursFromEventForExcel GetTotalHoursFromEventForExcelList(List<HoursFromEventForExcel> list)
    {
        var result = new HoursFromEventForExcel
            {
                TotalHours = 0,
                TotalTime = 0,
                TotalAbsence = 0,
                TotalFlex = 0,
                KalkHours = 0,
                EjOB = 0,
                OBList = new Dictionary<string, decimal>(),
                EventClassList = new Dictionary<string, decimal>(),
                AbsenceList = new Dictionary<string, decimal>()
            };

        foreach (var ev in list)
        {
            result.TotalHours += ev.TotalHours;
            result.TotalTime += ev.TotalTime;
            result.TotalAbsence += ev.TotalAbsence;
            result.TotalFlex += ev.TotalFlex;
            result.KalkHours += ev.KalkHours;
            result.EjOB += ev.EjOB;

            // Values for a shared key are added and new keys are copied in, e.g. {"A":1.5}
            // followed by {"A":2} gives 3.5.
            foreach (var ob in ev.OBList)
            {
                if (!result.OBList.ContainsKey(ob.Key))
                {
                    result.OBList.Add(ob.Key, ob.Value);
                }
                else
                {
                    result.OBList[ob.Key] += ob.Value;
                }
            }

            foreach (var ob in ev.EventClassList)
            {
                if (!result.EventClassList.ContainsKey(ob.Key))
                {
                    result.EventClassList.Add(ob.Key, ob.Value);
                }
                else
                {
                    result.EventClassList[ob.Key] += ob.Value;
                }
            }

            foreach (var ob in ev.AbsenceList)
            {
                if (!result.AbsenceList.ContainsKey(ob.Key))
                {
                    result.AbsenceList.Add(ob.Key, ob.Value);
                }
                else
                {
                    result.AbsenceList[ob.Key] += ob.Value;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Builds one labelled column set for a group of events, in insertion order: "Rast",
    /// "Frånvaro", class acronyms, addon acronyms, OB names sorted by key, "Ej Ob", then "Kalk Tim"
    /// and "Flex" when enabled, then "Total" and "Totala". Every label is inserted with Add, so a
    /// class acronym, addon acronym or OB name equal to another label throws ArgumentException.
    /// </summary>
    public static Dictionary<string, decimal> GetTotalHoursFromEventList(List<tblEvent> eventList, UnionDealList list, List<tblEvent> groupEventList)
    {        
        var result = new Dictionary<string, decimal>();
        var classes = new Dictionary<string, decimal>();
        var classesTotal = new Dictionary<string, decimal>();
        var addons = new Dictionary<string, decimal>();
        var addonsTotal = new Dictionary<string, decimal>();
        var OBValues = new Dictionary<string, decimal>();
        var OBValuesTotal = new Dictionary<string, decimal>();
        var OBEjComputedValues = new Dictionary<string, decimal>();
        var OBEjComputedValuesTotal = new Dictionary<string, decimal>();
        // Turned on when any OB type of the deal has a percent value; it decides whether "Kalk
        // Tim" is output.
        bool usePercentColumn = false;
        bool useFlex = CompanyManager.Instance.GetCompanySettings<bool>(CurrentCompany.GetCompany().pkId, (int)CompanyManager.Settings.UseFlex);

        decimal totalHours = 0;
        decimal ejOB = 0;
        decimal totalAbsence = 0;
        decimal kalkHours = 0;
        decimal totalTid = 0;

        double breakInMinutes = 0;

        decimal kalkHoursTmp = 0;

        // Seeds a zero column for each class type used by groupEventList that is also in the
        // deal's list, so a class with no minutes still shows as 0; null entries are skipped.
        foreach (var toc in GetEventClassTypesFromList(groupEventList, list.EventClassTypesFromEvents))
        {
            if(toc != null)
                if(!classes.ContainsKey(toc.acronym))
                    classes.Add(toc.acronym, 0);
        }

        foreach (var toc in GetEventAddonTypesFromList(groupEventList, list.EventAddonTypesFromEvents))
        {
            if(toc != null && !addons.ContainsKey(toc.acronym))
                addons.Add(toc.acronym, 0);
        }

        // OB names come from the deal, and only names with a percent value also get a compensated
        // column.
        foreach (var value in list.OBTypes.Distinct())
        {
            if (!OBValues.ContainsKey(value.obName))
                OBValues.Add(value.obName, 0);

            if (value.tblOBValues.Where(e => e.isPercent).Any())
            {
                usePercentColumn = true;
                if (!OBEjComputedValues.ContainsKey(value.obName))
                    OBEjComputedValues.Add(value.obName, 0);
            }
        }

        foreach (var _event in eventList)
        {
            // A UserManger is created for each event and reused for that event's flex lookups.
            var klass = new UserManger();

            bool hasFlex = false;
            var userInfo = klass.RetriveUser(_event.FkUserId, true);

            if(userInfo != null)
            {
                hasFlex = userInfo.HasFlex;
            }

            // Each event gets fresh copies of the zero-seeded dictionaries, so keys an event adds
            // do not leak into the seeds; the copies are folded into the *Total dictionaries
            // below.
            var OBValuesTmp = new Dictionary<string, decimal>(OBValues);
            var classesTmp = new Dictionary<string, decimal>(classes);
            var addonsTmp = new Dictionary<string, decimal>(addons);
            var OBEjComputedValuesTmp = new Dictionary<string, decimal>(OBEjComputedValues);

            decimal timeUnitDecimalEjOB = 0;
            decimal timeUnitDecimalTime = 0;

            // Events classified as Rengöringsdag or Semester, or with no event type, add no
            // scheduled, absence, class, addon or OB time.
            bool isClearingDay = (_event.tblEventType != null && _event.tblEventType.FkEventTypeClassificationId == (int)SharedHelper.EventTypeClassification.Rengöringsdag);

            if (_event.tblEventType != null && _event.tblEventType.FkEventTypeClassificationId != (int)SharedHelper.EventTypeClassification.Semester && !isClearingDay)
            {
                // When an absence is set, its minutes become hours in totalAbsence alongside the
                // usual class, addon and OB minutes, e.g. 90 minutes add 1.5.
                if (_event.Absence != null && _event.Absence.isSet)
                {
                    if (_event.EventClassHours != null && _event.EventClassHours.Count() > 0)
                    {
                        foreach (var cl in _event.EventClassHours)
                        {
                            if (!classesTmp.ContainsKey(cl.acronym))
                                classesTmp.Add(cl.acronym, 0);

                            classesTmp[cl.acronym] += Convert.ToDecimal(cl.minutes);
                        }
                    }

                    if (_event.EventAddonValue != null && _event.EventAddonValue.Count() > 0)
                    {
                        foreach (var ad in _event.EventAddonValue)
                        {
                            if (!addonsTmp.ContainsKey(ad.acronym))
                                addonsTmp.Add(ad.acronym, 0);

                            addonsTmp[ad.acronym] += Convert.ToDecimal(ad.value);
                        }
                    }

                    if (_event.OB != null && _event.OB.Count() > 0)
                    {
                        foreach (var ob in _event.OB)
                        {
                            if (!OBValuesTmp.ContainsKey(ob.name))
                                OBValuesTmp.Add(ob.name, 0);

                            if (OBEjComputedValuesTmp.ContainsKey(ob.name))
                            {
                                // Compensated OB is the minutes plus the minutes times
                                // compValue/100, e.g. 60 minutes at 50 give 90; only OB names
                                // seeded with a percent value collect it.
                                decimal procent = ob.compValue / 100M;
                                OBEjComputedValuesTmp[ob.name] += (Convert.ToDecimal(ob.minutes) + Convert.ToDecimal(ob.minutes) * procent);
                            }

                            OBValuesTmp[ob.name] += Convert.ToDecimal(ob.minutes);
                        }
                    }

                    timeUnitDecimalTime = Convert.ToDecimal(_event.Absence.minutes) / 60;

                    timeUnitDecimalEjOB -= timeUnitDecimalTime;

                    totalAbsence += timeUnitDecimalTime;
                }

                // This branch excludes the absence branch above, so each event's class, addon and
                // OB minutes are added once.
                if (_event.Absence == null || (_event.Absence != null && !_event.Absence.isSet))
                {
                    if (_event.EventClassHours != null && _event.EventClassHours.Count() > 0)
                    {
                        foreach (var cl in _event.EventClassHours)
                        {
                            if (!classesTmp.ContainsKey(cl.acronym))
                                classesTmp.Add(cl.acronym, 0);

                            classesTmp[cl.acronym] += Convert.ToDecimal(cl.minutes);
                        }
                    }

                    if (_event.EventAddonValue != null && _event.EventAddonValue.Count() > 0)
                    {
                        foreach (var ad in _event.EventAddonValue)
                        {
                            if (!addonsTmp.ContainsKey(ad.acronym))
                                addonsTmp.Add(ad.acronym, 0);
                            
                            addonsTmp[ad.acronym] += Convert.ToDecimal(ad.value);
                        }
                    }

                    if (_event.OB != null && _event.OB.Count() > 0)
                    {
                        foreach (var ob in _event.OB)
                        {
                            if (!OBValuesTmp.ContainsKey(ob.name))
                                OBValuesTmp.Add(ob.name, 0);

                            if (OBEjComputedValuesTmp.ContainsKey(ob.name))
                            {
                                decimal procent = ob.compValue / 100M;
                                OBEjComputedValuesTmp[ob.name] += (Convert.ToDecimal(ob.minutes) + Convert.ToDecimal(ob.minutes) * procent);
                            }

                            OBValuesTmp[ob.name] += Convert.ToDecimal(ob.minutes);
                        }
                    }                    
                }

                // Scheduled hours come from the event type's TimeUnit in minutes, e.g. 480 gives
                // 8, and this value is what adds to totalHours.
                timeUnitDecimalEjOB = Convert.ToDecimal(_event.tblEventType.TimeUnit) / 60;
            }
                        
            totalHours += timeUnitDecimalEjOB;

            #region minutes

            // Class and OB minutes are converted to hours on the way into the totals, while addon
            // values are added unconverted.
            foreach (var item in classesTmp)
            {
                var key = item.Key;

                if(!classesTotal.ContainsKey(key))
                {
                    classesTotal.Add(key, 0);
                }

                classesTotal[key] += classesTmp[item.Key] / 60;
            }

            foreach (var item in addonsTmp)
            {
                var key = item.Key;

                if(!addonsTotal.ContainsKey(key))
                {
                    addonsTotal.Add(key, 0);
                }

                addonsTotal[key] += addonsTmp[item.Key];
            }

            foreach (var item in OBValuesTmp)
            {
                var key = item.Key;

                //Add if needed
                if(!OBValuesTotal.ContainsKey(key))
                {
                    OBValuesTotal.Add(key, 0);
                }

                OBValuesTotal[key] += OBValuesTmp[item.Key] / 60;
            }

            foreach (var item in OBEjComputedValuesTmp)
            {
                var key = item.Key;

                if(!OBEjComputedValuesTotal.ContainsKey(key))
                {
                    OBEjComputedValuesTotal.Add(key, 0);
                }

                OBEjComputedValuesTotal[key] += OBEjComputedValuesTmp[item.Key] / 60;
            }
            
            #endregion

            // Break minutes are summed only when both ends are set and the event is not an
            // isClearingDay event; the sum is turned into hours for "Rast".
            if(_event.BreakStartDateTime.HasValue)
            {
                if (_event.BreakEndDateTime.HasValue && !isClearingDay)
                {
                    breakInMinutes = breakInMinutes + (_event.BreakEndDateTime.Value - _event.BreakStartDateTime.Value).TotalMinutes;
                }
                   
            }

            // Sums the flex saldo of the history entries tied to this event, in minutes. flexTime
            // is dereferenced directly, so a user with HasFlex needs a flex record.
            if (useFlex)
            {
                if (hasFlex)
                {
                    var flexTime = klass.GetFlexTimeByUserId(_event.FkUserId);
                    var history = klass.ListFlexTimeHistoryByFlexId(flexTime.pkId,_event.FkUserId);

                    int sumEventFlex = 0;

                    foreach (var item in history)
                    {
                        if (item.fkEventId == _event.pkId)
                        {
                            sumEventFlex = sumEventFlex + item.flexSaldo;
                        }
                    }
                    kalkHoursTmp = kalkHoursTmp + sumEventFlex;
                }
            }
        }

        // "Totala" starts from the scheduled hours before absence and OB are taken off, floored at
        // 0.
        totalTid = totalHours;

        if (totalTid < 0)
            totalTid = 0;
        


        // Worked example: 40 scheduled hours less 8 absence hours give 32; less 10 OB hours, "Ej
        // Ob" is 22; "Total" is 10 + 22 = 32. Because of the floor at 0, "Total" can exceed
        // scheduled minus absence when OB is larger.
        if(totalAbsence > 0)
            totalHours -= totalAbsence;
        
        if (totalHours < 0)
            totalHours = 0;
        

        totalHours = totalHours - OBValuesTotal.Sum(x => x.Value);
        
        if(totalHours < 0)
            totalHours = 0;
        
        ejOB = OBValuesTotal.Sum(x => x.Value) + totalHours;
        // Compensated OB hours already include the base minutes, so "Kalk Tim" is "Ej Ob" plus
        // compensated OB.
        kalkHours = OBEjComputedValuesTotal.Sum(x => x.Value);
        

        result.Add("Rast", Convert.ToDecimal(breakInMinutes / 60));
        result.Add("Frånvaro", totalAbsence);
        

        foreach (var cr in classesTotal)
        {
            result.Add(cr.Key, cr.Value);
        }

        foreach (var ac in addonsTotal)
        {
            result.Add(ac.Key, ac.Value);
        }

        foreach (var item in OBValuesTotal.OrderBy(e => e.Key))
        {
            result.Add(item.Key, item.Value);
        }

        result.Add("Ej Ob", totalHours);

        if (usePercentColumn)
        {
            result.Add("Kalk Tim", totalHours + kalkHours);
        }

        if (useFlex)
        {
            // Flex minutes are turned into hours and subtracted from "Totala", e.g. 90 minutes
            // give 1.5, turning 40 into 38.5.
            kalkHoursTmp = kalkHoursTmp / 60;

            result.Add("Flex", kalkHoursTmp);

            totalTid -= kalkHoursTmp;
        }

        result.Add("Total", ejOB);
        result.Add("Totala", totalTid);

        return result;
    }

    /// <summary>
    /// Computes the figures for one event, with OB columns seeded from obTypes. The event needs
    /// tblEventType and OB set, EventClassHours set unless it is an isClearingDay event, and
    /// Absence set whenever tblEventAbsence has rows. The compensated OB figure here holds only the
    /// percent share, not the base minutes.
    /// </summary>
    public static HoursFromEventForExcel GetHoursFromEventForNewExcel(tblEvent _event, List<tblUnionDealOBType> obTypes)
    {
        var values = new Dictionary<string, decimal>();
        var classes = new Dictionary<string, decimal>();
        var absences = new Dictionary<string, decimal>();
        var OBValues = new Dictionary<string, decimal>();

        var OBTimmeComputedValues = new Dictionary<string, decimal>();

        var result = new HoursFromEventForExcel();

        var klass = new UserManger();
        bool useFlex = CompanyManager.Instance.GetCompanySettings<bool>(CurrentCompany.GetCompany().pkId, (int)CompanyManager.Settings.UseFlex);
        bool hasFlex = false;
        
        var userInfo = klass.RetriveUser(_event.FkUserId, true);

        if (userInfo != null)
        {
            hasFlex = userInfo.HasFlex;
        }

        bool isClearingDay = (_event.tblEventType != null && _event.tblEventType.FkEventTypeClassificationId == (int)SharedHelper.EventTypeClassification.Rengöringsdag);

        decimal totalHours = 0;
        decimal totalEjOB = 0;
        decimal totalAbsence = 0;
        decimal totalAbsenceComp = 0;
        decimal kalkHours = 0;
        decimal kalkHoursOB = 0;

        decimal flexTime = 0;

        foreach (var ob in obTypes)
        {
            if (!OBValues.ContainsKey(ob.obName))
            {
                OBValues.Add(ob.obName, 0);
            }

            if (ob.tblOBValues.Where(e => e.isPercent).Any() && !OBTimmeComputedValues.ContainsKey(ob.obName))
            {
                OBTimmeComputedValues.Add(ob.obName, 0);
            }
        }

        var totalOBValues = new Dictionary<string, decimal>(OBValues);
        var totalOBTimValues = new Dictionary<string, decimal>(OBTimmeComputedValues);
        var totalAbsenceList = new Dictionary<string, decimal>();

        if (_event.tblEventAbsence != null && _event.tblEventAbsence.Count() > 0)
        {
            decimal TimeUnitDecimal = 0;
            // A whole-event absence without an origin event counts as a fixed 8 hours; otherwise
            // the absence's minutes are used, e.g. 90 give 1.5. Only the first tblEventAbsence row
            // is checked, and the name comes from _event.Absence.
            if (_event.tblEventAbsence.First().isWholeEvent && !_event.tblEventAbsence.First().hadOriginEvent)
            {
                TimeUnitDecimal = 8;
            }
            else
            {
                TimeUnitDecimal = Convert.ToDecimal(_event.Absence.minutes) / 60;
            }

            var absenceName = _event.Absence.name;

            if (totalAbsenceList.ContainsKey(absenceName))
            {
                totalAbsenceList[absenceName] += TimeUnitDecimal;
            }
            else
            {
                totalAbsenceList.Add(absenceName, TimeUnitDecimal);
            }

            totalAbsenceComp += TimeUnitDecimal;
        }

        foreach (var ob in _event.OB)
        {
            if (!totalOBValues.ContainsKey(ob.name))
            {
                totalOBValues.Add(ob.name, 0);
            }


            // Only the percent share is stored, e.g. 60 minutes at compValue 50 add 30.
            if(totalOBTimValues.ContainsKey(ob.name))
                totalOBTimValues[ob.name] += Convert.ToDecimal(ob.minutes) * (ob.compValue / 100M);

            totalOBValues[ob.name] += Convert.ToDecimal(ob.minutes);
        }

        if (!isClearingDay)
        {
            foreach (var cl in _event.EventClassHours)
            {
                if (!classes.ContainsKey(cl.acronym))
                {
                    classes.Add(cl.acronym, 0);
                }

                decimal classMinutes = Convert.ToDecimal(cl.minutes);

                // Negative class minutes are floored at 0 before they are converted to hours.
                if (classMinutes < 0)
                    classMinutes = 0;

                classes[cl.acronym] += classMinutes / 60;
            }
        }

        // OBValues still holds its zero seeds, so after this loop it holds OB hours, e.g. 90
        // minutes become 1.5.
        foreach (var toc in totalOBValues)
        {
            var key = toc.Key;

            if (!OBValues.ContainsKey(key))
            {
                OBValues.Add(key, 0);
            }

            OBValues[key] += totalOBValues[toc.Key] / 60;
        }

        // Ej OB is the time unit minus OB hours minus absence, floored at 0. A TimeUnit of 480
        // with 120 OB minutes and 1 absence hour gives 8 - 2 - 1 = 5. totalHours is then 5 + 2 =
        // 7, and totalAbsence becomes 7 + 1 = 8, which is returned as TotalTime.
        if (_event.tblEventType.FkEventTypeClassificationId != (int)SharedHelper.EventTypeClassification.Semester && !isClearingDay)
        {
            totalEjOB = (Convert.ToDecimal(_event.tblEventType.TimeUnit) / 60 - Convert.ToDecimal(_event.OB.Sum(e => e.minutes)) / 60) - totalAbsenceComp;

            if(totalEjOB < 0)
                totalEjOB = 0;

            totalHours = totalEjOB + OBValues.Sum(e => e.Value);
            totalAbsence = totalHours + totalAbsenceComp;
        }

        kalkHoursOB = totalOBTimValues.Sum(e => e.Value) / 60;

        if (totalEjOB < 0)
            totalEjOB = 0;

        if (kalkHoursOB < 0)
            kalkHoursOB = 0;

        // With a 30-minute percent share, the example above gives 0.5 + 5 + 2 = 7.5.
        kalkHours = kalkHoursOB + totalEjOB + OBValues.Sum(e => e.Value);

        foreach (var item in OBValues.OrderBy(e => e.Key))
        {
            values.Add(item.Key, item.Value);
        }

        foreach (var item in totalAbsenceList)
        {
            absences.Add(item.Key, item.Value);
        }

        // This event's flex saldo, in hours, is subtracted from the total time, e.g. 45 minutes
        // turn 8 into 7.25.
        if (useFlex)
        {
            if (hasFlex)
            {
               
                var flexTimeForUser = klass.GetFlexTimeByUserId(_event.FkUserId);
                var history = klass.ListFlexTimeHistoryByFlexId(flexTimeForUser.pkId, _event.FkUserId);
                decimal sumEventFlex = 0;

                foreach (var item in history)
                {
                    if (item.fkEventId == _event.pkId)
                    {
                        sumEventFlex = sumEventFlex + (Convert.ToDecimal(item.flexSaldo) / 60);
                    }
                }

                flexTime = flexTime + sumEventFlex;

                totalAbsence = totalAbsence - flexTime;
            }
        }
        

        // In the result, TotalAbsence receives the absence hours (totalAbsenceComp), while
        // TotalTime receives the local variable named totalAbsence.
        result.OBList = values;
        result.AbsenceList = absences;
        result.EventClassList = classes;
        result.KalkHours = kalkHours;
        result.EjOB = totalEjOB;
        result.TotalAbsence = totalAbsenceComp;
        result.TotalTime = totalAbsence;
        result.TotalHours = totalHours;
        result.TotalFlex = flexTime;

        return result;
    }

    /// <summary>
    /// Computes the figures for one event, with columns from a UnionDealList. It fills no
    /// EventClassList and no TotalTime, and flex is reported but not subtracted. It needs
    /// tblEventType and OB set, and Absence set whenever tblEventAbsence has rows.
    /// </summary>
    public static HoursFromEventForExcel GetHoursFromEventForExcel(tblEvent _event, UnionDealList obTypes)
    {
        var values = new Dictionary<string, decimal>();
        var absences = new Dictionary<string, decimal>();
        var OBValues = new Dictionary<string, decimal>();
        
        var OBTimmeComputedValues = new Dictionary<string, decimal>();
        
        var result = new HoursFromEventForExcel();

        var klass = new UserManger();
        bool useFlex = CompanyManager.Instance.GetCompanySettings<bool>(CurrentCompany.GetCompany().pkId, (int)CompanyManager.Settings.UseFlex);
        bool hasFlex = false;
        var userInfo = klass.RetriveUser(_event.FkUserId, true);

        if(userInfo != null)
        {
            hasFlex = userInfo.HasFlex;
        }

        decimal totalHours = 0;
        decimal ejOB = 0;
        decimal totalEjOB = 0;
        decimal totalAbsence = 0;
        decimal kalkHours = 0;
        decimal kalkHoursOB = 0;

        decimal flexTime = 0;

        foreach(var ob in obTypes.OBTypes.Distinct())
        {
            if(!OBValues.ContainsKey(ob.obName))
            {
                OBValues.Add(ob.obName, 0);
            }

            if(ob.tblOBValues.Where(e => e.isPercent).Any())
            {
                if (!OBTimmeComputedValues.ContainsKey(ob.obName))
                    OBTimmeComputedValues.Add(ob.obName, 0);
            }
        }

        var totalOBValues = new Dictionary<string, decimal>(OBValues);
        var totalOBTimValues = new Dictionary<string, decimal>(OBTimmeComputedValues);
        var totalAbsenceList = new Dictionary<string, decimal>();

        if (_event.tblEventAbsence != null && _event.tblEventAbsence.Count() > 0)
        {
            decimal TimeUnitDecimal = 0;
            // Applies the same rule as GetHoursFromEventForNewExcel: a whole-event absence without
            // an origin event counts as a fixed 8 hours.
            if (_event.tblEventAbsence.First().isWholeEvent && !_event.tblEventAbsence.First().hadOriginEvent)
            {
                TimeUnitDecimal = 8;
            }
            else
            {
                TimeUnitDecimal = Convert.ToDecimal(_event.Absence.minutes) / 60;
            }

            var absenceName = _event.Absence.name;

            if (totalAbsenceList.ContainsKey(absenceName))
            {
                totalAbsenceList[absenceName] += TimeUnitDecimal;
            }
            else
            {
                totalAbsenceList.Add(absenceName, TimeUnitDecimal);
            }

            totalAbsence += TimeUnitDecimal;
        }

        foreach(var ob in _event.OB)
        {
            if(!totalOBValues.ContainsKey(ob.name))
            {
                totalOBValues.Add(ob.name, 0);
            }


            // Only the percent share of the OB minutes is stored here.
            if(totalOBTimValues.ContainsKey(ob.name))
                totalOBTimValues[ob.name] += Convert.ToDecimal(ob.minutes) * (ob.compValue / 100M);

            totalOBValues[ob.name] += Convert.ToDecimal(ob.minutes);
        }

        foreach(var toc in totalOBValues)
        {
            var key = toc.Key;

            if(!OBValues.ContainsKey(key))
            {
                OBValues.Add(key, 0);
            }

            OBValues[key] += totalOBValues[toc.Key] / 60;
        }

        // Semester and Rengöringsdag events skip these figures. A TimeUnit of 480 with 1 absence
        // hour and 120 OB minutes gives totalHours 7, ejOB 6 and totalEjOB 5. totalHours here is
        // not floored at 0.
        if (!(_event.tblEventType.FkEventTypeClassificationId == (int)SharedHelper.EventTypeClassification.Semester || _event.tblEventType.FkEventTypeClassificationId == (int)SharedHelper.EventTypeClassification.Rengöringsdag))
        {
            totalHours = Convert.ToDecimal(_event.tblEventType.TimeUnit) / 60 - totalAbsence;
            ejOB = (Convert.ToDecimal(_event.tblEventType.TimeUnit) / 60 - Convert.ToDecimal(_event.OB.Sum(e => e.minutes)) / 60);
            totalEjOB = ejOB - totalAbsence;
        }

        kalkHoursOB = totalOBTimValues.Sum(e => e.Value) / 60;

        if (totalEjOB < 0)
            totalEjOB = 0;

        if (kalkHoursOB < 0)
            kalkHoursOB = 0;

        // kalkHours is the percent share plus the floored Ej OB plus the OB hours.
        kalkHours = kalkHoursOB + totalEjOB + OBValues.Sum(e => e.Value);
        
        foreach (var item in OBValues.OrderBy(e => e.Key))
        {
            values.Add(item.Key, item.Value);
        }

        foreach (var item in totalAbsenceList)
        {
            absences.Add(item.Key, item.Value);
        }

        if(useFlex)
        {
            if (hasFlex)
            {
                var flexTimeForUser = klass.GetFlexTimeByUserId(_event.FkUserId);
                var history = klass.ListFlexTimeHistoryByFlexId(flexTimeForUser.pkId, _event.FkUserId);

                decimal sumEventFlex = 0;

                foreach (var item in history)
                {
                    if (item.fkEventId == _event.pkId)
                    {
                        sumEventFlex = sumEventFlex + (Convert.ToDecimal(item.flexSaldo) / 60);
                    }
                }

                flexTime = flexTime + sumEventFlex;
            }
        }

        result.OBList = values;
        result.AbsenceList = absences;
        result.KalkHours = kalkHours;
        result.EjOB = totalEjOB;
        result.TotalAbsence = totalAbsence;
        result.TotalHours = totalHours;
        result.TotalFlex = flexTime;

        return result;
    }

    /// <summary>
    /// Gemerate dictionary for event->union deal
    /// </summary>
    /// <param name="EventList"></param>
    /// <returns></returns>
    public static List<UnionDealList> GetSalaryListFromEventList(List<tblEvent> EventList)
    {
        var manger = SalaryManager.Instance;

        var result = new List<UnionDealList>();

        var obTypes = manger.GetAllObTypes();
        var eventClassTypes = manger.GetAllEventClassTypes();
        var eventAddonTypes = manger.GetAllEventAddonTypes();
        var unionDealList = manger.GetAllUnionDealList();

        //Group events by union deal
        int[] uidArray = EventList.Select(evt => evt.FkUnionDealId)
                                  .Distinct()
                                  .ToArray();

        foreach (var uid in uidArray)
        {
            var eventListByUDId = EventList.Where(e => e.FkUnionDealId == uid).ToList();

            result.Add(new UnionDealList()
            {
                UnionDealName = unionDealList.Where(e => e.pkId == uid).FirstOrDefault().dealName,
                UnionDealId = uid,
                OBTypes = obTypes.Where(e => e.tblUnionDeal.pkId == uid).ToList(),
                AllEventClassTypes = eventClassTypes,
                EventClassTypesFromEvents = GetEventClassTypesFromList(eventListByUDId, eventClassTypes),
                AllEventAddonTypes = eventAddonTypes,
                EventAddonTypesFromEvents = GetEventAddonTypesFromList(eventListByUDId, eventAddonTypes),
                cols = obTypes.Where(e => e.tblUnionDeal.pkId == uid).Count(),
                Events = eventListByUDId
            });
        }

        return result;
    }

    /// <summary>
    /// Keeps the class types whose id appears in any event's event-type class links; the result
    /// follows the order of EventClassTypes. The id array is rebuilt for each candidate type, and
    /// every event needs tblEventType set.
    /// </summary>
    public static List<tblEventClassType> GetEventClassTypesFromList(List<tblEvent> EventList, List<tblEventClassType> EventClassTypes)
    {
        return EventClassTypes
            .Where(e => EventList.SelectMany(g => g.tblEventType.tblEventClass.Select(f => Convert.ToInt32(f.FkEventClassTypeId)).Distinct()).Distinct().ToArray().Contains(e.id)).ToList();
    }

    /// <summary>
    /// Applies the same filter to addon types through each event type's tblEventAddon links.
    /// </summary>
    public static List<tblEventAddonType> GetEventAddonTypesFromList(List<tblEvent> eventList, List<tblEventAddonType> eventAddonTypes)
    {
        return eventAddonTypes
            .Where(e => eventList.SelectMany(g => g.tblEventType.tblEventAddon.Select(f => Convert.ToInt32(f.fkEventAddonTypeId)).Distinct()).Distinct().ToArray().Contains(e.id)).ToList();
    }

    /// <summary>
    /// Holds one union deal's events with the column sources for its report: the deal's OB types,
    /// and class and addon types both in full and narrowed to those its events use.
    /// </summary>
    public class UnionDealList
    {
        public string UnionDealName { get; set; }

        public int UnionDealId { get; set; }

        /// <summary>
        /// The number of the deal's OB types.
        /// </summary>
        public int cols { get; set; }

        public List<tblEvent> Events { get; set; }

        public List<tblUnionDealOBType> OBTypes { get; set; }

        public List<tblEventClassType> EventClassTypesFromEvents { get; set; }

        public List<tblEventClassType> AllEventClassTypes { get; set; }

        public List<tblEventAddonType> EventAddonTypesFromEvents { get; set; }

        public List<tblEventAddonType> AllEventAddonTypes { get; set; }

    }

    /// <summary>
    /// Hour figures for one event or, after GetTotalHoursFromEventForExcelList, a sum of them. The
    /// dictionaries are keyed by OB name, class acronym and absence name, with values in hours.
    /// </summary>
    public class HoursFromEventForExcel
    {
        public Dictionary<string, decimal> OBList { get; set; }
        public Dictionary<string, decimal> EventClassList { get; set; }
        public Dictionary<string, decimal> AbsenceList { get; set; }

        public decimal KalkHours { get; set; }
        public decimal EjOB { get; set; }
        public decimal TotalHours { get; set; }
        /// <summary>
        /// Set only by GetHoursFromEventForNewExcel, as Ej OB plus OB hours plus absence hours,
        /// less flex.
        /// </summary>
        public decimal TotalTime { get; set; }
        public decimal TotalAbsence { get; set; }
        public decimal TotalFlex { get; set; }
    }
}
