/*
 * Turns scheduled events into staff cost and compares day totals with turnover: a base wage from
 * the hourly salary times worked minutes, plus an extra amount per compensation rule.
 * CalculateCostForEvent, CalculateCost and CalculateNewCost are the entry points. The first two
 * pass rules to SetValue, which for each rule goes through CalcCompensationForRule,
 * GetEventTimeForThisRule and GetActiveTimeFromEvent to get minutes, then through GetCost and
 * SaveValue to add an amount under a "ruleId_dayIndex" key of a dictionary the caller owns. For
 * holidays, shared rule objects are rewritten for the length of one call and then restored. A
 * static cache keeps the excluded employee groups after the first read.
 */
using Microsoft.Office.Interop.Owc11;
using Ixnerix.BusinessLogic;
using Ixnerix.Common;
using Ixnerix.DataAccessLayer;
using Ixnerix.DataAccessLayer.Salary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Web.Configuration;

/// <summary>
/// Every member is static; the public constructor makes an object that holds no state.
/// </summary>
public class RuleHelper
{
    /// <summary>
    /// Multiplier for the hourly cost when the event's first absence is named "Sjuk 80%".
    /// CalculateCostForEvent, CalculateCost and CalculateNewCost all apply it, so for example 200
    /// per hour becomes 160.
    /// </summary>
    private const decimal sicknessCoverage = 0.8m;

    public RuleHelper()
    {
    }

    /// <summary>
    /// Adds the seven day fields of the single week record that SchemaManager returns for the
    /// schema, unit and start date. All seven must be non-null: one null day makes the nullable sum
    /// null, and .Value then throws. When no record is found the result is 0.
    /// </summary>
    public static int GetWeekTurnoverBySchemaId(string schemaId, string unitId, DateTime dStart)
    {
        tblWeekTurnoverSchema weekTunrover = SchemaManager.Instance.GetWeekTurnoverSchema(schemaId, unitId, dStart);

        if (weekTunrover != null)
        {
            return (weekTunrover.turnoverMonday + weekTunrover.turnoverTuesday +
                weekTunrover.turnoverWednesday + weekTunrover.turnoverThursday +
                weekTunrover.turnoverFriday + weekTunrover.turnoverSaturday + weekTunrover.turnoverSunday).Value;
        }

        return 0;
    }

    /// <summary>
    /// Range version. Each week record's seven days are added, and Enumerable.Sum skips a record
    /// whose total is null (any null day), so such a week adds nothing instead of throwing. A null
    /// list and an empty list both give 0.
    /// </summary>
    public static int GetWeekTurnoverBySchemaId(string schemaId, string unitId, DateTime dStart, DateTime dEnd)
    {
        List<tblWeekTurnoverSchema> weekTunrover = SchemaManager.Instance.GetWeekTurnoverSchema(schemaId, unitId, dStart, dEnd);

        if (weekTunrover != null)
        {
            return weekTunrover.Sum(s => s.turnoverMonday + s.turnoverTuesday +
                s.turnoverWednesday + s.turnoverThursday +
                s.turnoverFriday + s.turnoverSaturday + s.turnoverSunday).Value;
        }

        return 0;
    }

    /// <summary>
    /// Same summing as the range overload of GetWeekTurnoverBySchemaId, but over the week records
    /// SchemaManager returns for the company and the date range.
    /// </summary>
    public static int GetTurnoverByCompanyId(string companyId, DateTime dStart, DateTime dEnd)
    {
        List<tblWeekTurnoverSchema> weekTunrover = SchemaManager.Instance.GetWeekTurnoverSchemaByCompanyId(companyId, dStart, dEnd);

        if (weekTunrover != null)
        {
            return weekTunrover.Sum(s => s.turnoverMonday + s.turnoverTuesday +
                s.turnoverWednesday + s.turnoverThursday +
                s.turnoverFriday + s.turnoverSaturday + s.turnoverSunday).Value;
        }

        return 0;
    }

    /// <summary>
    /// Returns the raw week records so callers can pick their own days; the other company overloads
    /// check this same call's result for null before summing.
    /// </summary>
    public static List<tblWeekTurnoverSchema> GetTurnoverWeekByCompanyId(string companyId, DateTime dStart, DateTime dEnd)
    {
        return SchemaManager.Instance.GetWeekTurnoverSchemaByCompanyId(companyId, dStart, dEnd); 
    }

    /// <summary>
    /// Sums one weekday's field over the company's week records for the start date. Sum skips
    /// records whose field for that day is null, so two records holding 1000 and null for Friday
    /// give 1000. The default branch only runs for values outside the seven DayOfWeek members.
    /// </summary>
    public static int GetTurnoverByCompanyId(string companyId, DateTime dStart, DayOfWeek day)
    {
        List<tblWeekTurnoverSchema> weekTunrover = SchemaManager.Instance.GetWeekTurnoverSchemaByCompanyId(companyId, dStart);

        if (weekTunrover == null)
        {
            return 0;
        }

        switch (day)
        {
            case DayOfWeek.Friday:

                return weekTunrover.Sum(s => s.turnoverFriday).Value;
            case DayOfWeek.Monday:

                return weekTunrover.Sum(s => s.turnoverMonday).Value;
            case DayOfWeek.Saturday:

                return weekTunrover.Sum(s => s.turnoverSaturday).Value;
            case DayOfWeek.Sunday:

                return weekTunrover.Sum(s => s.turnoverSunday).Value;
            case DayOfWeek.Thursday:

                return weekTunrover.Sum(s => s.turnoverThursday).Value;
            case DayOfWeek.Tuesday:

                return weekTunrover.Sum(s => s.turnoverTuesday).Value;
            case DayOfWeek.Wednesday:

                return weekTunrover.Sum(s => s.turnoverWednesday).Value;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Groups event costs by the weekday of each event's dateStart and sums them: two Monday events
    /// costing 900 and 600 give {Monday: 1500}. An empty list returns null rather than an empty
    /// dictionary, so callers must check for null. Weekdays without events have no key at all.
    /// </summary>
    public static Dictionary<DayOfWeek, decimal> GetStaffCostWithRulesFromSchemaId(List<tblEvent> eList, string schemaId, TimeSpan timeMappingStart, TimeSpan timeMappingEnd)
    {
        if (eList.Count == 0)
        {
            return null;
        }

        // Every event is priced with nextDay false and the same mapping window. The query is lazy
        // and is run once by GroupBy, so CalculateCostForEvent is called once per event.
        var eventCosts = eList.Select(e => new { day = e.dateStart.DayOfWeek, cost = CalculateCostForEvent(e, false, timeMappingStart, timeMappingEnd, schemaId) });

        Dictionary<DayOfWeek, decimal> result = eventCosts.GroupBy(e => e.day)
            .Select(g => new { day = g.Key, cost = g.Sum(x => x.cost) })
            .ToDictionary(key => key.day, value => value.cost);

        return result;
    }

    /// <summary>
    /// Wraps each rule with its CalculateOrder and the event's weekday. Every item gets that same
    /// day, which later picks the rule's day window in GetRule. CalculateOrder must be non-null, or
    /// .Value throws.
    /// </summary>
    public static List<RuleListItem> GetCurrenRuletList(List<tblRules> ruleList, DateTime currentEventDateStart)
    {
        return ruleList.Select(r => new RuleListItem
        {
            item = r,
            day = currentEventDateStart.DayOfWeek,
            order = r.CalculateOrder.Value
        }).ToList();
    }

    /// <summary>
    /// Pairs a rule with the pass it runs in (SetValue runs orders 0 to 5) and the weekday whose
    /// window and enabled flag apply. CalcCompensationForRule may switch day to a holiday's day and
    /// then sets it back.
    /// </summary>
    public class RuleListItem
    {
        public int order { get; set; }
        public tblRules item { get; set; }
        public DayOfWeek day { get; set; }
    }

    /// <summary>
    /// Cache shared by every caller for the life of the process. It is filled on first use and
    /// nothing in this class clears it, so later changes to the excluded groups are not picked up.
    /// </summary>
    private static List<tblEmployeeNotInSchema> _EmployeeGroupNotCalcInSchema = null;

    private static List<tblEmployeeNotInSchema> EmployeeGroupNotCalcInSchema
    {
        get
        {
            if (_EmployeeGroupNotCalcInSchema == null)
            {
                _EmployeeGroupNotCalcInSchema = SchemaManager.Instance.ListAllEmployeeGroupsNotInclCostInSchema();
            }
            return _EmployeeGroupNotCalcInSchema;
        }
    }

    /// <summary>
    /// Decides whether an event's cost counts on a schema. When the logged-in user has UserLevel
    /// below 500 and the event's user belongs to exactly one entry of the excluded list, the cost
    /// counts only if that entry's FkSchemaId equals schemaId. A level of 500 or more, an empty
    /// list, or a user found in zero or several entries always counts. The level checked belongs to
    /// the logged-in user, not to the event's user.
    /// </summary>
    public static bool CalcThisEmployeeGroupOnThisSchema(tblEvent currentEvent, string schemaId)
    {
        string currentUserId = currentEvent.FkUserId;

        tblUsers user = (tblUsers)IxbeDex.CurrentUser.User;

        if (user.UserLevel < 500 && EmployeeGroupNotCalcInSchema.Count > 0 && EmployeeGroupNotCalcInSchema.Where(e => e.tblEmployeeGroup.tblUsers.Where(u => u.pkId == currentUserId).FirstOrDefault() != null).Count() == 1)
        {
            if (EmployeeGroupNotCalcInSchema.Where(e => e.tblEmployeeGroup.tblUsers.Where(u => u.pkId == currentUserId).FirstOrDefault() != null && e.FkSchemaId == schemaId).Count() == 1)
            {
                return true;
            }

            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns base wage plus rule cost for one event, or 0 when the group filter excludes it or
    /// the salary is not positive. Minutes come from GetActiveTimeFromEvent inside the
    /// timeStart..timeEnd window. With 180 per hour and 240 active minutes the base is 720, and
    /// SetValue's rule amounts are added to that.
    /// </summary>
    public static decimal CalculateCostForEvent(tblEvent currentEvent, bool nextDay, TimeSpan timeStart, TimeSpan timeEnd, string schemaId)
    {
        string currentEmployee = currentEvent.FkUserId;

        bool calcThisEmployeeGroupOnThisSchema = true;

        // A null schemaId skips the employee-group filter entirely.
        if (schemaId != null)
        {
            calcThisEmployeeGroupOnThisSchema = CalcThisEmployeeGroupOnThisSchema(currentEvent, schemaId);
        }

        if (calcThisEmployeeGroupOnThisSchema)
        {
            tblEventType currEventType = currentEvent.tblEventType;

            // The lookup is given the user's first extended record's hourSalery. tblUsersExtended
            // must have at least one row, otherwise FirstOrDefault yields null and reading the
            // property throws.
            decimal currentHourCost = new UserManger().GetSalaryFromDate(currentEvent.dateStart, currentEvent.FkUserId, currentEvent.tblUsers.tblUsersExtended.FirstOrDefault().hourSalery, IxbeDex.CurrentUser.CompanyId);
            if (currentHourCost <= 0)
            {
                return 0;
            }

            Dictionary<string, decimal> ruleCost = new Dictionary<string, decimal>();

            // Rules are fetched for the logged-in user's company and the event's start date.
            List<tblRules> ruleList = SchemaManager.Instance.GetRulesFromCompanyId(IxbeDex.CurrentUser.CompanyId, currentEvent.dateStart);

            List<RuleListItem> currentRuleList = GetCurrenRuletList(ruleList, currentEvent.dateStart);

            TimeSpan tsRuleStart = currEventType.TimeStart.Value;

            TimeSpan tsRuleStop = currEventType.TimeEnd.Value;

            // Passing true keeps the event type's times on one day for DateHelper. The result
            // already has the break and any non-sick absence taken off.
            decimal eventTimeInsideRules = GetActiveTimeFromEvent(currentEvent, timeStart, timeEnd, true);

            // A non-sick absence that leaves no minutes inside the window prices the event at 0.
            // The sick absence instead keeps the minutes and lowers the rate to 80 percent, for
            // example from 200 to 160.
            if (currentEvent.tblEventAbsence.Count > 0 && currentEvent.tblEventAbsence.First().tblAbsence.absenceName != "Sjuk 80%" && eventTimeInsideRules <= 0)
            {
                return 0;
            }
            else if (currentEvent.tblEventAbsence.Count > 0 && currentEvent.tblEventAbsence.First().tblAbsence.absenceName == "Sjuk 80%")
            {
                currentHourCost = currentHourCost * sicknessCoverage;
            }

            // Minute rate times minutes: 180 / 60 = 3 per minute, times 240 gives 720.
            decimal eventCoreCost = currentHourCost / 60 * eventTimeInsideRules;

            // Holidays are fetched for the current company from the event's start date through two
            // days later, which lets an event that runs past midnight meet a holiday on the
            // following day.
            List<tblHolidays> currentHolidays = SchemaManager.Instance.ListHolidaysFromCompanyIdAndDate(IxbeDex.CurrentCompany.GetCompany().pkId, currentEvent.dateStart, currentEvent.dateStart.AddDays(2));

            if (eventTimeInsideRules > 0)
            {
                // SetValue adds rule amounts into ruleCost, keyed by rule id and weekday. The
                // decimal minutes are converted through their string form with int.Parse, so the
                // value has to print as a whole number. The passed minutes only seed SetValue's
                // starting eventCost.
                SetValue(currentRuleList, currentEvent, currentHourCost, false, ref ruleCost, int.Parse(eventTimeInsideRules.ToString()), timeStart, timeEnd, currentHolidays);
            }

            // ruleCost is local to this call, so rule amounts never carry over from one event to
            // the next.
            decimal result = ruleCost.Sum(s => s.Value);

            result += eventCoreCost;

            return result;
        }

        return 0;
    }

    /// <summary>
    /// Active minutes of an event inside a mapping window. The method starts from what
    /// DateHelper.GetOverLapingTimeSpanInMinutes returns for the event type's start/end against the
    /// window. It then subtracts the break's part inside the window and, for a non-sick absence,
    /// the absence's part. For example, 480 minutes inside minus a 30 minute break gives 450; a 240
    /// minute absence then takes off 240 - 30 = 210, leaving 240. The break is only handled when
    /// both BreakInMinutes and BreakStartTime are set.
    /// </summary>
    public static decimal GetActiveTimeFromEvent(tblEvent _event, TimeSpan tsStartMapping, TimeSpan tsEndMapping, bool keepDatesOnSameDay)
    {
        TimeSpan tsEventStart = (TimeSpan)_event.tblEventType.TimeStart;

        TimeSpan tsEventStop = (TimeSpan)_event.tblEventType.TimeEnd;

        decimal eventTimeInsideRules = DateHelper.GetOverLapingTimeSpanInMinutes(tsEventStart, tsEventStop, tsStartMapping, tsEndMapping, keepDatesOnSameDay);

        decimal timeUnpaid = 0;
        decimal drmMin = 0;

        if (eventTimeInsideRules > 0)
        {
            if (_event.tblEventType.BreakInMinutes > 0 && _event.tblEventType.BreakInMinutes != null)
            {
                if (_event.tblEventType.BreakInMinutes != null && _event.tblEventType.BreakStartTime != null)
                {
                    // The break end is built on a fixed anchor day so that AddMinutes wraps past
                    // midnight: a start of 23:45 with 30 minutes gives an end of 00:15.
                    DateTime tmpDtDrm = new DateTime(2001, 1, 1, (int)((TimeSpan)_event.tblEventType.BreakStartTime).Hours, (int)((TimeSpan)_event.tblEventType.BreakStartTime).Minutes, (int)((TimeSpan)_event.tblEventType.BreakStartTime).Seconds);

                    tmpDtDrm = tmpDtDrm.AddMinutes((int)_event.tblEventType.BreakInMinutes);

                    TimeSpan tsDrmStart = (TimeSpan)_event.tblEventType.BreakStartTime;

                    TimeSpan tsDrmSlut = new TimeSpan(tmpDtDrm.Hour, tmpDtDrm.Minute, tmpDtDrm.Second);

                    // This call uses the DateHelper overload without the keepDatesOnSameDay
                    // argument, unlike the event span above.
                    drmMin = DateHelper.GetOverLapingTimeSpanInMinutes(tsDrmStart, tsDrmSlut, tsStartMapping, tsEndMapping);

                    eventTimeInsideRules -= drmMin;
                }
            }
        }

        if (_event.tblEventAbsence != null)
        {
            // Only the first absence row is read. The sick absence is left out here because it
            // lowers the rate instead of the minutes.
            if (_event.tblEventAbsence.Count > 0 && _event.tblEventAbsence.First().tblAbsence.absenceName != "Sjuk 80%")
            {
                TimeSpan tsAbsenceStart = (TimeSpan)_event.tblEventAbsence.First().startTime;
                timeUnpaid = DateHelper.GetOverLapingTimeSpanInMinutes(tsAbsenceStart, (TimeSpan)_event.tblEventAbsence.First().stopTime, tsStartMapping, tsEndMapping);
                // The expression subtracts timeUnpaid - drmMin, so the break minutes removed above
                // are added back before the absence minutes are taken off.
                eventTimeInsideRules -= timeUnpaid - drmMin;
            }
        }

        return eventTimeInsideRules;
    }

    /// <summary>
    /// Overload that passes false for keepDatesOnSameDay.
    /// </summary>
    public static decimal GetActiveTimeFromEvent(tblEvent _event, TimeSpan tsStartMapping, TimeSpan tsEndMapping)
    {
        return GetActiveTimeFromEvent(_event, tsStartMapping, tsEndMapping, false);
    }

    /// <summary>
    /// Array-window overload that passes false for keepDatesOnSameDate.
    /// </summary>
    public static decimal GetActiveTimeFromEvent(tblEvent _event, DateTime[] date2)
    {
        return GetActiveTimeFromEvent(_event, date2, false);
    }

    /// <summary>
    /// Same steps as the TimeSpan version, but the window is a DateTime array passed to
    /// DateHelper's array overloads for the event span, the break and the absence.
    /// </summary>
    public static decimal GetActiveTimeFromEvent(tblEvent _event, DateTime[] date2, bool keepDatesOnSameDate)
    {
        TimeSpan tsEventStart = (TimeSpan)_event.tblEventType.TimeStart;

        TimeSpan tsEventStop = (TimeSpan)_event.tblEventType.TimeEnd;

        decimal eventTimeInsideRules = DateHelper.GetOverLapingTimeSpanInMinutes(tsEventStart, tsEventStop, date2, keepDatesOnSameDate);

        decimal timeUnpaid = 0;
        decimal drmMin = 0;

        if (eventTimeInsideRules > 0)
        {
            if (_event.tblEventType.BreakInMinutes > 0 && _event.tblEventType.BreakInMinutes != null)
            {
                if (_event.tblEventType.BreakInMinutes != null && _event.tblEventType.BreakStartTime != null)
                {
                    DateTime tmpDtDrm = new DateTime(2001, 1, 1, (int)((TimeSpan)_event.tblEventType.BreakStartTime).Hours, (int)((TimeSpan)_event.tblEventType.BreakStartTime).Minutes, (int)((TimeSpan)_event.tblEventType.BreakStartTime).Seconds);

                    tmpDtDrm = tmpDtDrm.AddMinutes((int)_event.tblEventType.BreakInMinutes);

                    TimeSpan tsDrmStart = (TimeSpan)_event.tblEventType.BreakStartTime;

                    TimeSpan tsDrmSlut = new TimeSpan(tmpDtDrm.Hour, tmpDtDrm.Minute, tmpDtDrm.Second);

                    drmMin = DateHelper.GetOverLapingTimeSpanInMinutes(tsDrmStart, tsDrmSlut, date2);

                    eventTimeInsideRules -= drmMin;
                }
            }
        }

        if (_event.tblEventAbsence != null)
        {
            if (_event.tblEventAbsence.Count > 0 && _event.tblEventAbsence.First().tblAbsence.absenceName != "Sjuk 80%")
            {
                TimeSpan tsAbsenceStart = (TimeSpan)_event.tblEventAbsence.First().startTime;
                timeUnpaid = DateHelper.GetOverLapingTimeSpanInMinutes(tsAbsenceStart, (TimeSpan)_event.tblEventAbsence.First().stopTime, date2);
                eventTimeInsideRules -= timeUnpaid - drmMin;
            }
        }

        return eventTimeInsideRules;
    }

    /// <summary>
    /// Prices the rule extras for one event into ruleCost. The dictionary reference is shared with
    /// the caller, so the caller sees every addition. Holidays are fetched for the event's real
    /// start-to-end DateTimes. With a non-sick absence the minutes are TimeUnit minus the absence's
    /// timeInMinutes, e.g. 480 - 120 = 360. That number only sets SetValue's starting eventCost,
    /// because SetValue resets the minutes for each rule. isNext is always passed as false.
    /// </summary>
    public static void CalculateRuleCost(List<tblRules> ruleList, DateTime currentEventDateStart, tblEvent currentEvent, decimal currentHourCost, Dictionary<string, decimal> ruleCost, bool nextDay)
    {
        List<RuleListItem> currentRuleList = GetCurrenRuletList(ruleList, currentEventDateStart);

        //Schematiden
        DateTime dStartTime = new DateTime();
        DateTime dEndTime = new DateTime();

        GetRealStartAndEndTimeForEvent(currentEvent, ref dStartTime, ref dEndTime);

        List<tblHolidays> currentHolidays = SchemaManager.Instance.ListHolidaysFromCompanyIdAndDate(IxbeDex.CurrentCompany.GetCompany().pkId, dStartTime, dEndTime);

        if (currentEvent.tblEventAbsence != null && currentEvent.tblEventAbsence.Count > 0 && currentEvent.tblEventAbsence.First().tblAbsence.absenceName != "Sjuk 80%")
        {
            SetValue(currentRuleList, currentEvent, currentHourCost, false, ref ruleCost, currentEvent.tblEventType.TimeUnit - currentEvent.tblEventAbsence.First().timeInMinutes, null, null, currentHolidays);
        }
        else
        {
            SetValue(currentRuleList, currentEvent, currentHourCost, false, ref ruleCost, currentEvent.tblEventType.TimeUnit, null, null, currentHolidays);
        }
    }

    /// <summary>
    /// Same as CalculateRuleCost, but it goes through SetNewValue, which first adds one extra item
    /// per entry of the event's OB collection to the freshly built list.
    /// </summary>
    public static void CalculateNewRuleCost(List<tblRules> ruleList, DateTime currentEventDateStart, tblEvent currentEvent, decimal currentHourCost, Dictionary<string, decimal> ruleCost, bool nextDay)
    {
        List<RuleListItem> currentRuleList = GetCurrenRuletList(ruleList, currentEventDateStart);

        //Schematiden
        DateTime dStartTime = new DateTime();
        DateTime dEndTime = new DateTime();

        GetRealStartAndEndTimeForEvent(currentEvent, ref dStartTime, ref dEndTime);

        List<tblHolidays> currentHolidays = SchemaManager.Instance.ListHolidaysFromCompanyIdAndDate(IxbeDex.CurrentCompany.GetCompany().pkId, dStartTime, dEndTime);

        if (currentEvent.tblEventAbsence != null && currentEvent.tblEventAbsence.Count > 0 && currentEvent.tblEventAbsence.First().tblAbsence.absenceName != "Sjuk 80%")
        {
            SetNewValue(currentRuleList, currentEvent, currentHourCost, false, ref ruleCost, currentEvent.tblEventType.TimeUnit - currentEvent.tblEventAbsence.First().timeInMinutes, null, null, currentHolidays);
        }
        else
        {
            SetNewValue(currentRuleList, currentEvent, currentHourCost, false, ref ruleCost, currentEvent.tblEventType.TimeUnit, null, null, currentHolidays);
        }
    }

    #region Get Begin and End Times

    /// <summary>
    /// Returns a holiday that starts within the event's dateStart..dateEnd and has a tblHolidayRule
    /// row linking it to the rule. The break only leaves the inner loop, so when several holidays
    /// match, the last one wins. Null or empty input gives null.
    /// </summary>
    public static tblHolidays GetCurrentHoliday(List<tblHolidays> currentHolidays, tblEvent currEvent, RuleListItem rule)
    {
        tblHolidays currentHol = null;

        if (currentHolidays != null && currentHolidays.Count > 0)
        {
            foreach (var cHol in currentHolidays.Where(c => c.startDateTime >= currEvent.dateStart && c.startDateTime <= currEvent.dateEnd))
            {
                foreach (tblHolidayRule holRule in cHol.tblHolidayRule.ToList())
                {
                    if (holRule.FkRuleId == rule.item.pkId)
                    {
                        currentHol = cHol;
                        break;
                    }
                }
            }
        }

        return currentHol;
    }

    /// <summary>
    /// Narrows the event type's span by its first absence. If the absence starts exactly at the
    /// event start, the span becomes the absence's own start and stop. Otherwise it runs from the
    /// event start to the absence start, so an 08-16 event with an absence from 12 gives 08-12.
    /// tblEventAbsence must not be null, because Count is read directly.
    /// </summary>
    public static void SetRealEventTimeIfAbsenceExist(tblEvent currEvent, ref TimeSpan eventDateStartExklAbsence, ref TimeSpan eventDateEndExklAbsence)
    {
        if (currEvent.tblEventAbsence.Count > 0)
        {
            if (currEvent.tblEventAbsence.First().startTime.Value == currEvent.tblEventType.TimeStart.Value)
            {
                eventDateStartExklAbsence = currEvent.tblEventAbsence.First().startTime.Value;
                eventDateEndExklAbsence = currEvent.tblEventAbsence.First().stopTime.Value;
            }
            else
            {
                eventDateStartExklAbsence = currEvent.tblEventType.TimeStart.Value;
                eventDateEndExklAbsence = currEvent.tblEventAbsence.First().startTime.Value;
            }
        }
        else
        {
            eventDateStartExklAbsence = currEvent.tblEventType.TimeStart.Value;
            eventDateEndExklAbsence = currEvent.tblEventType.TimeEnd.Value;
        }
    }

    /// <summary>
    /// Builds full DateTimes from the event's dates and the type's whole hours; minutes and seconds
    /// are dropped. When the start hour is after the end hour, the end moves one day later:
    /// dateStart and dateEnd on the same day with a 22:30-06:00 type give 22:00 to 06:00 the next
    /// day.
    /// </summary>
    public static void GetRealStartAndEndTimeForEvent(tblEvent currEvent, ref DateTime startTime, ref DateTime endTime)
    {
        startTime = new DateTime(currEvent.dateStart.Year, currEvent.dateStart.Month, currEvent.dateStart.Day, currEvent.tblEventType.TimeStart.Value.Hours, 0, 0);

        endTime = new DateTime(currEvent.dateEnd.Year, currEvent.dateEnd.Month, currEvent.dateEnd.Day, currEvent.tblEventType.TimeEnd.Value.Hours, 0, 0);

        if (currEvent.tblEventType.TimeStart.Value.Hours > currEvent.tblEventType.TimeEnd.Value.Hours)
        {
            endTime = endTime.AddDays(1);
        }
    }
    #endregion
    #region SetValue

    /// <summary>
    /// Overload with no unit window and no holidays, so SetValue skips all holiday matching.
    /// </summary>
    private static void SetValue(List<RuleListItem> currentRuleList, tblEvent currEvent, decimal currentHourCost, bool isNext, ref Dictionary<string, decimal> ruleCost, int timeUnitInMinutes)
    {
        SetValue(currentRuleList, currEvent, currentHourCost, isNext, ref ruleCost, timeUnitInMinutes, null, null, null);
    }

    /// <summary>
    /// Overload with no unit window and no holidays, so SetNewValue skips all holiday matching.
    /// </summary>
    private static void SetNewValue(List<RuleListItem> currentRuleList, tblEvent currEvent, decimal currentHourCost, bool isNext, ref Dictionary<string, decimal> ruleCost, int timeUnitInMinutes)
    {
        SetNewValue(currentRuleList, currEvent, currentHourCost, isNext, ref ruleCost, timeUnitInMinutes, null, null, null);
    }

    /// <summary>
    /// Applies the rules to one event in six passes by CalculateOrder (0 to 5), highest Priority
    /// first within a pass; items with any other order are never applied. Each
    /// CalcCompensationForRule returns eventCost raised by that rule's amount. A percentage rule in
    /// a later pass is therefore charged on the base wage plus every earlier amount. Order-0 rules
    /// go through holiday matching; the others may use the user's individual value. All amounts go
    /// into ruleCost.
    /// </summary>
    private static void SetValue(List<RuleListItem> currentRuleList, tblEvent currEvent, decimal currentHourCost, bool isNext, ref Dictionary<string, decimal> ruleCost, int timeUnitInMinutes, TimeSpan? unitTimeStart, TimeSpan? unitTimeEnd, List<tblHolidays> currentHolidays)
    {
        if (currentRuleList == null)
        {
            return;
        }

        int calcPassTheResult = 6;

        // Starting base for percentage rules: 180 per hour and 480 minutes give 1440.
        // CalcEventCostAndSetValueForRule rebuilds it from the minutes if it is 0.
        decimal eventCost = currentHourCost / 60 * Convert.ToDecimal(timeUnitInMinutes);

        tblHolidays currentHoliday = null;

        // The default span is the whole event type; SetRealEventTimeIfAbsenceExist narrows it by
        // the first absence.
        TimeSpan eventDateStartExistAbsence = currEvent.tblEventType.TimeStart.Value;
        TimeSpan eventDateEndExistAbsence = currEvent.tblEventType.TimeEnd.Value;

        SetRealEventTimeIfAbsenceExist(currEvent, ref eventDateStartExistAbsence, ref eventDateEndExistAbsence);

        // Holds event id plus rule name. A key is added for every holiday in the list whose
        // useOnlyHolidayCompForThisDay is set, and finding a key again stops the pass.
        List<string> usedAlreadyDay = new List<string>();

        List<RuleListItem> currentRuleListss = null;

        for (int i = 0; i < calcPassTheResult; i++)
        {
            currentRuleListss = null;
            // Rules of the current pass, highest Priority first.
            currentRuleListss = currentRuleList.Where(r => r.order == i).OrderByDescending(r => r.item.Priority).ToList();

            if (currentRuleListss != null)
            {
                foreach (RuleListItem rule in currentRuleListss)
                {
                    // The minutes are reset to the event type's TimeUnit for every rule, so the
                    // value passed in only seeds eventCost.
                    timeUnitInMinutes = currEvent.tblEventType.TimeUnit;

                    if (rule.order == 0)
                    {
                        if (currentHolidays != null && currentHolidays.Count > 0)
                        {

                            // A key added during an earlier rule's holiday scan, for the same
                            // event and rule name, ends the rest of this pass, not just this rule.
                            if (usedAlreadyDay.Contains(currEvent.pkId + rule.item.Name))
                            {
                                break;
                            }

                            bool useOnlyHolidayCompForThisDay = false;

                            DateTime dStartTime = new DateTime(), dEndTime = new DateTime();

                            GetRealStartAndEndTimeForEvent(currEvent, ref dStartTime, ref dEndTime);

                            tblHolidays currentHol = null;
                            decimal overlapingMinutes = 0;

                            foreach (var cHol in currentHolidays)
                            {

                                if (cHol.useOnlyHolidayCompForThisDay)
                                {
                                    usedAlreadyDay.Add(currEvent.pkId + rule.item.Name);
                                }

                                // Minutes that DateHelper.GetOverlapingMinutes reports between the
                                // event's real DateTimes and the holiday's start and end.
                                overlapingMinutes = DateHelper.GetOverlapingMinutes(new DateTime[] { dStartTime, dEndTime }, new DateTime[] { ((DateTime)cHol.startDateTime), ((DateTime)cHol.endDateTime) });

                                decimal overLapMins = 0;

                                // With a unit window, the holiday must also meet that window on
                                // the event's start date. A window whose start is not before its
                                // end (22 to 06, or equal hours) gets its end moved two days
                                // later.
                                if (unitTimeStart != null)
                                {

                                    DateTime timeForUnitStart = new DateTime(currEvent.dateStart.Year, currEvent.dateStart.Month, currEvent.dateStart.Day, ((TimeSpan)unitTimeStart).Hours, 0, 0);
                                    DateTime timeForUnitEnd = new DateTime(currEvent.dateStart.Year, currEvent.dateStart.Month, currEvent.dateStart.Day, ((TimeSpan)unitTimeEnd).Hours, 0, 0);

                                    if (unitTimeStart > unitTimeEnd || unitTimeStart == unitTimeEnd)
                                    {
                                        timeForUnitEnd = timeForUnitEnd.AddDays(2);
                                    }

                                    overLapMins = DateHelper.GetOverlapingMinutes(new DateTime[] { timeForUnitStart, timeForUnitEnd }, new DateTime[] { ((DateTime)cHol.startDateTime), ((DateTime)cHol.endDateTime) });
                                }

                                if (overlapingMinutes > 0)
                                {
                                    // A holiday counts for this rule only if one of its
                                    // tblHolidayRule rows points at the rule, the event meets it,
                                    // and, when a unit window exists, that window meets it too.
                                    // The first holiday that passes is taken.
                                    if (cHol.tblHolidayRule.Where(t => t.FkRuleId == rule.item.pkId).ToList().Count > 0)
                                    {
                                        if ((unitTimeStart != null && overLapMins > 0) || unitTimeStart == null)
                                        {
                                            if (cHol.useOnlyHolidayCompForThisDay)
                                            {
                                                // On a holiday-only day the minutes are limited to
                                                // what DateHelper reported for the event against the
                                                // holiday; the decimal must print as a whole number
                                                // for int.Parse.
                                                timeUnitInMinutes = int.Parse(overlapingMinutes.ToString());
                                            }
                                            else
                                            {
                                                timeUnitInMinutes = currEvent.tblEventType.TimeUnit;
                                            }

                                            currentHol = cHol;
                                            break;
                                        }
                                    }
                                }
                            }

                            if (currentHol != null)
                            {
                                useOnlyHolidayCompForThisDay = currentHol.useOnlyHolidayCompForThisDay;
                            }

                            // Overnight types, whose end is before the start and is not midnight,
                            // are split at 00:00. The part after midnight is priced with the
                            // matched holiday. The part before midnight is priced with
                            // currentHoliday, or, on a holiday-only day, with the matched holiday
                            // and the minutes left over. When the event starts exactly at the
                            // holiday start, the whole span uses the holiday.
                            if (currentHol != null)
                            {
                                // Rent nytt år eller nationaldagen
                                if (currEvent.tblEventType.TimeEnd < currEvent.tblEventType.TimeStart && currEvent.tblEventType.TimeEnd != new TimeSpan(0, 0, 0))
                                {
                                    // currentHoliday is declared outside the rule loop, so it
                                    // keeps a holiday chosen for an earlier rule. It is only set
                                    // when more than one holiday was fetched; while it is null,
                                    // the part before midnight is priced as an ordinary weekday.
                                    if (currentHolidays.Count > 1)
                                    {
                                        currentHoliday = currentHol;
                                    }

                                    if (currEvent.dateStart != currentHol.startDateTime)
                                    {
                                        eventCost = CalcCompensationForRule(unitTimeStart, unitTimeEnd, new TimeSpan(0, 0, 0), eventDateEndExistAbsence, timeUnitInMinutes, rule, eventCost, currentHourCost, isNext, ref ruleCost, currentHol, currEvent);

                                        if (!currentHol.useOnlyHolidayCompForThisDay)
                                        {
                                            eventCost = CalcCompensationForRule(unitTimeStart, unitTimeEnd, eventDateStartExistAbsence, new TimeSpan(0, 0, 0), timeUnitInMinutes, rule, eventCost, currentHourCost, isNext, ref ruleCost, currentHoliday, currEvent);
                                        }
                                        else
                                        {
                                            // Holiday-only day: the part before midnight gets
                                            // TimeUnit minus the minutes already charged on the
                                            // holiday, e.g. 480 - 360 = 120.
                                            eventCost = CalcCompensationForRule(unitTimeStart, unitTimeEnd, eventDateStartExistAbsence, new TimeSpan(0, 0, 0), currEvent.tblEventType.TimeUnit - timeUnitInMinutes, rule, eventCost, currentHourCost, isNext, ref ruleCost, currentHol, currEvent);
                                        }
                                    }
                                    else
                                    {
                                        eventCost = CalcCompensationForRule(unitTimeStart, unitTimeEnd, eventDateStartExistAbsence, eventDateEndExistAbsence, timeUnitInMinutes, rule, eventCost, currentHourCost, isNext, ref ruleCost, currentHol, currEvent);
                                    }
                                    continue;
                                }
                                else
                                {
                                    // Kolla om det är ett avvikande datum
                                    if (currEvent.dateStart != currentHol.startDateTime && !currentHol.useOnlyHolidayCompForThisDay)
                                    {
                                        // Vanlig lön sen arx-ersättning
                                        if (CheckIfRuleIsEnabled(currEvent.dateStart.DayOfWeek, rule))
                                        {
                                            // When dateStart differs in any way from the holiday's
                                            // startDateTime (time of day included) and the holiday
                                            // does not replace the day's compensation, the rule is
                                            // priced as an ordinary weekday with no holiday
                                            // override.
                                            eventCost = CalcCompensationForRule(unitTimeStart, unitTimeEnd, eventDateStartExistAbsence, eventDateEndExistAbsence, timeUnitInMinutes, rule, eventCost, currentHourCost, isNext, ref ruleCost, null, currEvent);
                                        }
                                    }
                                    else if (!currentHol.useOnlyHolidayCompForThisDay)
                                    {
                                        // Arx-ersättning 
                                        eventCost = CalcCompensationForRule(unitTimeStart, unitTimeEnd, eventDateStartExistAbsence, eventDateEndExistAbsence, timeUnitInMinutes, rule, eventCost, currentHourCost, isNext, ref ruleCost, currentHol, currEvent);
                                    }
                                    else
                                    {
                                        // Holiday-only day split at the holiday's start hour. The
                                        // span start up to that hour is priced as a normal
                                        // weekday, and that hour up to the span end uses the
                                        // holiday's compensation. A 14-22 span with a holiday from
                                        // 18 gives 14-18 normal and 18-22 holiday. Both calls pass
                                        // the full minutes and rely on GetEventTimeForThisRule to
                                        // cap them.
                                        eventCost = CalcCompensationForRule(unitTimeStart, unitTimeEnd, eventDateStartExistAbsence, new TimeSpan(currentHol.startDateTime.Value.Hour, 0, 0), timeUnitInMinutes, rule, eventCost, currentHourCost, isNext, ref ruleCost, null, currEvent);

                                        eventCost = CalcCompensationForRule(unitTimeStart, unitTimeEnd, new TimeSpan(currentHol.startDateTime.Value.Hour, 0, 0), eventDateEndExistAbsence, timeUnitInMinutes, rule, eventCost, currentHourCost, isNext, ref ruleCost, currentHol, currEvent);
                                    }
                                }
                            }
                            else
                            {
                                // Vanlig lön sen arx-ersättning
                                if (CheckIfRuleIsEnabled(currEvent.dateStart.DayOfWeek, rule) && !useOnlyHolidayCompForThisDay)
                                {
                                    // No holiday matched this rule. useOnlyHolidayCompForThisDay
                                    // is still false at this point, so only the weekday's enabled
                                    // flag decides.
                                    eventCost = CalcCompensationForRule(unitTimeStart, unitTimeEnd, eventDateStartExistAbsence, eventDateEndExistAbsence, timeUnitInMinutes, rule, eventCost, currentHourCost, isNext, ref ruleCost, null, currEvent);
                                }
                            }
                        }
                        else
                        {
                            // Vanlig lön sen arx-ersättning
                            if (CheckIfRuleIsEnabled(currEvent.dateStart.DayOfWeek, rule))
                            {
                                // No holidays were passed in: the rule applies when it is enabled
                                // for the event's weekday.
                                eventCost = CalcCompensationForRule(unitTimeStart, unitTimeEnd, eventDateStartExistAbsence, eventDateEndExistAbsence, timeUnitInMinutes, rule, eventCost, currentHourCost, isNext, ref ruleCost, null, currEvent);
                            }
                        }
                    }
                    else
                    {

                        // Kolla standby ob  
                        decimal? originalComp = null;

                        // For rules in passes 1 to 5 that CanBeIndividual, the user's
                        // AlternativeEmployersTax replaces Compensation for this one call and is
                        // put back afterwards. The tblRules object is shared by every event, so a
                        // rule set at 30 is priced at 10 for this user only. The user is loaded on
                        // every call.
                        if (rule.item.CanBeIndividual)
                        {

                            UserManger uc = new UserManger();

                            tblUsers user = uc.RetriveUser(currEvent.FkUserId, true);

                            if (user.AlternativeEmployersTax.HasValue)
                            {
                                originalComp = rule.item.Compensation;
                                rule.item.Compensation = user.AlternativeEmployersTax;
                            }

                        }

                        eventCost = CalcCompensationForRule(unitTimeStart, unitTimeEnd, eventDateStartExistAbsence, eventDateEndExistAbsence, timeUnitInMinutes, rule, eventCost, currentHourCost, isNext, ref ruleCost, null, currEvent);
                        if (originalComp.HasValue)
                        {
                            rule.item.Compensation = originalComp;
                        }
                    }

                }
            }
        }
    }

    /// <summary>
    /// Same passes and holiday handling as SetValue, with the extra items described below added
    /// first.
    /// </summary>
    private static void SetNewValue(List<RuleListItem> currentRuleList, tblEvent currEvent, decimal currentHourCost, bool isNext, ref Dictionary<string, decimal> ruleCost, int timeUnitInMinutes, TimeSpan? unitTimeStart, TimeSpan? unitTimeEnd, List<tblHolidays> currentHolidays)
    {

        // Appends one placeholder item per OB entry before the null check. Each carries a new Guid
        // id, the event's weekday and order 0, and no other rule values.
        if (currEvent.OB != null && currEvent.OB.Count() > 0)
        {
            
            foreach (EventOB ob in currEvent.OB)
            {
                currentRuleList.Add(new RuleListItem
                {
                    day = currEvent.dateStart.DayOfWeek,
                    item = new tblRules
                    {
                        pkId = Guid.NewGuid().ToString()
                    }
                });
            }
        }

        if (currentRuleList == null)
        {
            return;
        }

        int calcPassTheResult = 6;

        decimal eventCost = currentHourCost / 60 * Convert.ToDecimal(timeUnitInMinutes);

        tblHolidays currentHoliday = null;

        TimeSpan eventDateStartExistAbsence = currEvent.tblEventType.TimeStart.Value;
        TimeSpan eventDateEndExistAbsence = currEvent.tblEventType.TimeEnd.Value;

        SetRealEventTimeIfAbsenceExist(currEvent, ref eventDateStartExistAbsence, ref eventDateEndExistAbsence);

        List<string> usedAlreadyDay = new List<string>();

        List<RuleListItem> currentRuleListss = null;

        // From here on the steps match SetValue step for step; a change to one usually needs the
        // same change in the other.
        for (int i = 0; i < calcPassTheResult; i++)
        {
            currentRuleListss = null;
            currentRuleListss = currentRuleList.Where(r => r.order == i).OrderByDescending(r => r.item.Priority).ToList();

            if (currentRuleListss != null)
            {
                foreach (RuleListItem rule in currentRuleListss)
                {
                    timeUnitInMinutes = currEvent.tblEventType.TimeUnit;

                    if (rule.order == 0)
                    {
                        if (currentHolidays != null && currentHolidays.Count > 0)
                        {

                            if (usedAlreadyDay.Contains(currEvent.pkId + rule.item.Name))
                            {
                                break;
                            }

                            bool useOnlyHolidayCompForThisDay = false;

                            DateTime dStartTime = new DateTime(), dEndTime = new DateTime();

                            GetRealStartAndEndTimeForEvent(currEvent, ref dStartTime, ref dEndTime);

                            tblHolidays currentHol = null;
                            decimal overlapingMinutes = 0;

                            foreach (var cHol in currentHolidays)
                            {

                                if (cHol.useOnlyHolidayCompForThisDay)
                                {
                                    usedAlreadyDay.Add(currEvent.pkId + rule.item.Name);
                                }

                                overlapingMinutes = DateHelper.GetOverlapingMinutes(new DateTime[] { dStartTime, dEndTime }, new DateTime[] { ((DateTime)cHol.startDateTime), ((DateTime)cHol.endDateTime) });

                                decimal overLapMins = 0;

                                if (unitTimeStart != null)
                                {

                                    DateTime timeForUnitStart = new DateTime(currEvent.dateStart.Year, currEvent.dateStart.Month, currEvent.dateStart.Day, ((TimeSpan)unitTimeStart).Hours, 0, 0);
                                    DateTime timeForUnitEnd = new DateTime(currEvent.dateStart.Year, currEvent.dateStart.Month, currEvent.dateStart.Day, ((TimeSpan)unitTimeEnd).Hours, 0, 0);

                                    if (unitTimeStart > unitTimeEnd || unitTimeStart == unitTimeEnd)
                                    {
                                        timeForUnitEnd = timeForUnitEnd.AddDays(2);
                                    }

                                    overLapMins = DateHelper.GetOverlapingMinutes(new DateTime[] { timeForUnitStart, timeForUnitEnd }, new DateTime[] { ((DateTime)cHol.startDateTime), ((DateTime)cHol.endDateTime) });
                                }

                                if (overlapingMinutes > 0)
                                {
                                    if (cHol.tblHolidayRule.Where(t => t.FkRuleId == rule.item.pkId).ToList().Count > 0)
                                    {
                                        if ((unitTimeStart != null && overLapMins > 0) || unitTimeStart == null)
                                        {
                                            if (cHol.useOnlyHolidayCompForThisDay)
                                            {
                                                timeUnitInMinutes = int.Parse(overlapingMinutes.ToString());
                                            }
                                            else
                                            {
                                                timeUnitInMinutes = currEvent.tblEventType.TimeUnit;
                                            }

                                            currentHol = cHol;
                                            break;
                                        }
                                    }
                                }
                            }

                            if (currentHol != null)
                            {
                                useOnlyHolidayCompForThisDay = currentHol.useOnlyHolidayCompForThisDay;
                            }

                            if (currentHol != null)
                            {
                                // Rent nytt år eller nationaldagen
                                if (currEvent.tblEventType.TimeEnd < currEvent.tblEventType.TimeStart && currEvent.tblEventType.TimeEnd != new TimeSpan(0, 0, 0))
                                {
                                    if (currentHolidays.Count > 1)
                                    {
                                        currentHoliday = currentHol;
                                    }

                                    if (currEvent.dateStart != currentHol.startDateTime)
                                    {
                                        eventCost = CalcCompensationForRule(unitTimeStart, unitTimeEnd, new TimeSpan(0, 0, 0), eventDateEndExistAbsence, timeUnitInMinutes, rule, eventCost, currentHourCost, isNext, ref ruleCost, currentHol, currEvent);

                                        if (!currentHol.useOnlyHolidayCompForThisDay)
                                        {
                                            eventCost = CalcCompensationForRule(unitTimeStart, unitTimeEnd, eventDateStartExistAbsence, new TimeSpan(0, 0, 0), timeUnitInMinutes, rule, eventCost, currentHourCost, isNext, ref ruleCost, currentHoliday, currEvent);
                                        }
                                        else
                                        {
                                            eventCost = CalcCompensationForRule(unitTimeStart, unitTimeEnd, eventDateStartExistAbsence, new TimeSpan(0, 0, 0), currEvent.tblEventType.TimeUnit - timeUnitInMinutes, rule, eventCost, currentHourCost, isNext, ref ruleCost, currentHol, currEvent);
                                        }
                                    }
                                    else
                                    {
                                        eventCost = CalcCompensationForRule(unitTimeStart, unitTimeEnd, eventDateStartExistAbsence, eventDateEndExistAbsence, timeUnitInMinutes, rule, eventCost, currentHourCost, isNext, ref ruleCost, currentHol, currEvent);
                                    }
                                    continue;
                                }
                                else
                                {
                                    // Kolla om det är ett avvikande datum
                                    if (currEvent.dateStart != currentHol.startDateTime && !currentHol.useOnlyHolidayCompForThisDay)
                                    {
                                        // Vanlig lön sen arx-ersättning
                                        if (CheckIfRuleIsEnabled(currEvent.dateStart.DayOfWeek, rule))
                                        {
                                            eventCost = CalcCompensationForRule(unitTimeStart, unitTimeEnd, eventDateStartExistAbsence, eventDateEndExistAbsence, timeUnitInMinutes, rule, eventCost, currentHourCost, isNext, ref ruleCost, null, currEvent);
                                        }
                                    }
                                    else if (!currentHol.useOnlyHolidayCompForThisDay)
                                    {
                                        // Arx-ersättning 
                                        eventCost = CalcCompensationForRule(unitTimeStart, unitTimeEnd, eventDateStartExistAbsence, eventDateEndExistAbsence, timeUnitInMinutes, rule, eventCost, currentHourCost, isNext, ref ruleCost, currentHol, currEvent);
                                    }
                                    else
                                    {
                                        eventCost = CalcCompensationForRule(unitTimeStart, unitTimeEnd, eventDateStartExistAbsence, new TimeSpan(currentHol.startDateTime.Value.Hour, 0, 0), timeUnitInMinutes, rule, eventCost, currentHourCost, isNext, ref ruleCost, null, currEvent);

                                        eventCost = CalcCompensationForRule(unitTimeStart, unitTimeEnd, new TimeSpan(currentHol.startDateTime.Value.Hour, 0, 0), eventDateEndExistAbsence, timeUnitInMinutes, rule, eventCost, currentHourCost, isNext, ref ruleCost, currentHol, currEvent);
                                    }
                                }
                            }
                            else
                            {
                                // Vanlig lön sen arx-ersättning
                                if (CheckIfRuleIsEnabled(currEvent.dateStart.DayOfWeek, rule) && !useOnlyHolidayCompForThisDay)
                                {
                                    eventCost = CalcCompensationForRule(unitTimeStart, unitTimeEnd, eventDateStartExistAbsence, eventDateEndExistAbsence, timeUnitInMinutes, rule, eventCost, currentHourCost, isNext, ref ruleCost, null, currEvent);
                                }
                            }
                        }
                        else
                        {
                            // Vanlig lön sen arx-ersättning
                            if (CheckIfRuleIsEnabled(currEvent.dateStart.DayOfWeek, rule))
                            {
                                eventCost = CalcCompensationForRule(unitTimeStart, unitTimeEnd, eventDateStartExistAbsence, eventDateEndExistAbsence, timeUnitInMinutes, rule, eventCost, currentHourCost, isNext, ref ruleCost, null, currEvent);
                            }
                        }
                    }
                    else
                    {

                        // Kolla standby ob  
                        decimal? originalComp = null;

                        // Same individual-value swap and restore as in SetValue, for rules in
                        // passes 1 to 5.
                        if (rule.item.CanBeIndividual)
                        {

                            UserManger uc = new UserManger();

                            tblUsers user = uc.RetriveUser(currEvent.FkUserId, true);

                            if (user.AlternativeEmployersTax.HasValue)
                            {
                                originalComp = rule.item.Compensation;
                                rule.item.Compensation = user.AlternativeEmployersTax;
                            }

                        }

                        eventCost = CalcCompensationForRule(unitTimeStart, unitTimeEnd, eventDateStartExistAbsence, eventDateEndExistAbsence, timeUnitInMinutes, rule, eventCost, currentHourCost, isNext, ref ruleCost, null, currEvent);
                        if (originalComp.HasValue)
                        {
                            rule.item.Compensation = originalComp;
                        }
                    }

                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Turns the OB entries of all events into order-0 rules, one per distinct combination of name,
    /// vismaName, paXMLName, compValue, isPercent and fkOBType, sorted by name. Anonymous types
    /// compare by value, and minutes is always 0, so it never splits entries. The id is fkOBType as
    /// text, so entries of the same type with different values give two rules sharing one pkId.
    /// Every event's OB must be non-null for SelectMany.
    /// </summary>
    public static List<tblRules> AddRulesFromEventOb(List<tblEvent> eventList)
    {
        List<tblRules> ruleObList = new List<tblRules>();

        var OBs = eventList.SelectMany(e => e.OB).Select(ob => new
        {
            name = ob.name,
            vismaName = ob.vismaName,
            paXMLName = ob.paXMLName,
            compValue = ob.compValue,
            isPercent = ob.isPercent,
            minutes = 0,
            fkOBType = ob.fkOBType
        }).Distinct().OrderBy(e => e.name).ToList();

        foreach(var ob in OBs)
        {
            ruleObList.Add(new tblRules
            {
                pkId = ob.fkOBType.ToString(),
                Alias = ob.name,
                Name = ob.name,
                Compensation = ob.compValue,
                CalculateOrder = 0
            });
        }

        return ruleObList;
    }

    /// <summary>
    /// Maps the weekday to the rule's DayNEnabled flag, from Monday = Day1 to Sunday = Day7; a null
    /// flag counts as disabled. This numbering differs from DayOfWeek, where Sunday is 0.
    /// </summary>
    public static bool CheckIfRuleIsEnabled(DayOfWeek eventDay, RuleListItem ri)
    {
        switch (eventDay)
        {
            case DayOfWeek.Friday:
                if (ri.item.Day5Enabled != null && ri.item.Day5Enabled == true)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            case DayOfWeek.Monday:
                if (ri.item.Day1Enabled != null && ri.item.Day1Enabled == true)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            case DayOfWeek.Saturday:
                if (ri.item.Day6Enabled != null && ri.item.Day6Enabled == true)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            case DayOfWeek.Sunday:
                if (ri.item.Day7Enabled != null && ri.item.Day7Enabled == true)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            case DayOfWeek.Thursday:
                if (ri.item.Day4Enabled != null && ri.item.Day4Enabled == true)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            case DayOfWeek.Tuesday:
                if (ri.item.Day2Enabled != null && ri.item.Day2Enabled == true)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            case DayOfWeek.Wednesday:
                if (ri.item.Day3Enabled != null)
                {
                    if (ri.item.Day3Enabled.Value == true)
                    {
                        return true;
                    }
                }

                return false;
            default:
                return false;
        }
    }

    #region Calc Cost


    /// <summary>
    /// Minutes of the event that a rule pays for, capped at eventTimeUnitinMinutes, inside the rule
    /// window GetRule gives for rule.day. Without a unit window this is the event's active time in
    /// the rule window. With one, GetTime measures the unit window against the rule window, and the
    /// active time is cut down to that: 300 active and 120 shared gives 120.
    /// </summary>
    private static decimal GetEventTimeForThisRule(TimeSpan? unitTimeStart, TimeSpan? unitTimeEnd, TimeSpan eventStart, TimeSpan eventEnd, RuleListItem rule, int eventTimeUnitinMinutes, tblEvent currEvent, tblHolidays holiday)
    {
        // Eventets start - stopp, slå mot regeln
        decimal eventTimeInsideRules = 0;

        decimal originalEventTimeInsideRules = 0;

        TimeSpan tsRuleStart = TimeSpan.Zero;

        TimeSpan tsRuleStop = TimeSpan.Zero;

        GetRule(ref tsRuleStart, ref tsRuleStop, rule.day, rule.item);

        decimal minutesBetweenStopTime = 0;
        if (unitTimeEnd != null)
        {
            bool isHoliday = holiday == null ? false : true;
            minutesBetweenStopTime = GetTime((TimeSpan)unitTimeStart, (TimeSpan)unitTimeEnd, rule, isHoliday);
        }

        // If the unit window shares no time with the rule window, both branches below are skipped
        // and the rule gets 0 minutes.
        if (minutesBetweenStopTime > 0 && unitTimeEnd != null)
        {

            // Hämta ko tiden
            eventTimeInsideRules = GetActiveTimeFromEvent(currEvent, tsRuleStart, tsRuleStop, true);

            originalEventTimeInsideRules = eventTimeInsideRules;

            if (eventTimeInsideRules == 0)
            {
                return 0;
            }

            if (minutesBetweenStopTime < eventTimeInsideRules)
            {
                eventTimeInsideRules = minutesBetweenStopTime;
            }

            // Overnight rule window (start after stop, e.g. 18 to 06) with a real unit window. The
            // active time is recomputed inside the unit window, then capped by what DateHelper
            // reports from unit start to event end against the rule window. It never ends above
            // the active time found in the rule window.
            if (tsRuleStart > tsRuleStop && unitTimeStart != unitTimeEnd)
            {
                eventTimeInsideRules = GetActiveTimeFromEvent(currEvent, (TimeSpan)unitTimeStart, (TimeSpan)unitTimeEnd, true);

                decimal TempMinutes = DateHelper.GetOverLapingTimeSpanInMinutes((TimeSpan)unitTimeStart, eventEnd, tsRuleStart, tsRuleStop, true);
                if (TempMinutes < eventTimeInsideRules)
                {
                    eventTimeInsideRules = TempMinutes;
                }

                if (originalEventTimeInsideRules < eventTimeInsideRules)
                {
                    eventTimeInsideRules = originalEventTimeInsideRules;
                }
            }
            else if (holiday != null && holiday.useOnlyHolidayCompForThisDay)
            {
                // On a holiday-only day, the unit window alone decides, replacing the rule-window
                // result.
                eventTimeInsideRules = GetActiveTimeFromEvent(currEvent, (TimeSpan)unitTimeStart, (TimeSpan)unitTimeEnd, true);
            }
        }
        else if (unitTimeEnd == null)
        {
            // Hämta ko tiden
            eventTimeInsideRules = GetActiveTimeFromEvent(currEvent, tsRuleStart, tsRuleStop, true);
        }

        // Cap at the minutes the caller priced: 600 found with a TimeUnit of 480 gives 480.
        if (eventTimeInsideRules > eventTimeUnitinMinutes)
        {
            eventTimeInsideRules = eventTimeUnitinMinutes;
        }

        return eventTimeInsideRules;

    }

    /// <summary>
    /// Prices one rule and records it. Order-0 rules charge on the minute wage of their own minutes
    /// (GetCost's base is hourly / 60 * min); later orders charge on the running eventCost. With
    /// 180 per hour, 60 minutes and a 50 percent order-0 rule, the base is 180 and the amount 90. A
    /// 10 percent order-1 rule on an eventCost of 1530 adds 153. The amount is added to eventCost
    /// and saved under day index tmpDayOfWeek.
    /// </summary>
    private static decimal CalcEventCostAndSetValueForRule(decimal eventCost, decimal currentHourCost, int timeUnitInMinutes, decimal min, RuleListItem rule, bool isNext, ref Dictionary<string, decimal> ruleCost, int tmpDayOfWeek)
    {
        decimal tmpCost = 0;

        // A zero eventCost is rebuilt from the minutes so that percentage rules still have a base.
        if (eventCost == 0)
        {
            eventCost = currentHourCost / 60 * Convert.ToDecimal(timeUnitInMinutes);
        }

        if (rule.order == 0)
        {
            tmpCost = GetCost(rule.item, min, (currentHourCost / 60) * min);
        }
        else
        {
            tmpCost = GetCost(rule.item, min, eventCost);
        }

        eventCost += tmpCost;

        SaveValue(tmpCost, rule.item.pkId, Ixnerix.Common.Util.GetDayOfWeekFromDayIndex(tmpDayOfWeek), isNext, ref ruleCost);

        return eventCost;

    }

    /// <summary>
    /// Public form that only reports minutes. Like CalcCompensationForRule, it applies the
    /// holiday's day (and, on a holiday-only day, its compensation) to the shared rule, asks the
    /// private overload, then restores day, Compensation and CompensationType. CompensationType and
    /// Compensation must be non-null, or .Value throws before anything is changed.
    /// </summary>
    public static decimal GetEventTimeForThisRule(TimeSpan? unitTimeStart, TimeSpan? unitTimeEnd, TimeSpan timeStart, TimeSpan timeEnd, int timeUnitInMinutes, RuleListItem ri, tblEvent currEvent, tblHolidays holiday)
    {
        decimal eventTimeForThisRuleInMinutes = 0;

        int dayOfRule = (int)ri.day;
        int oldCostType = ri.item.CompensationType.Value;
        decimal oldCompensation = ri.item.Compensation.Value;
        DayOfWeek rightDay = currEvent.dateStart.DayOfWeek;

        if (holiday != null)
        {
            ri.day = Ixnerix.Common.Util.GetDayOfWeekFromDayIndex((int)holiday.tblRuleDayToUse);
            rightDay = ri.day;
            if (holiday.useOnlyHolidayCompForThisDay)
            {
                ri.item.Compensation = holiday.compensation;
                ri.item.CompensationType = holiday.compensationType;
            }
        }


        if (CheckIfRuleIsEnabled(rightDay, ri) || (holiday != null && holiday.useOnlyHolidayCompForThisDay))
        {
            // The arguments put the rule before the minutes, which is the private overload's
            // order, so this calls that overload and not itself.
            eventTimeForThisRuleInMinutes = GetEventTimeForThisRule(unitTimeStart, unitTimeEnd, timeStart, timeEnd, ri, timeUnitInMinutes, currEvent, holiday);
        }

        ri.day = Ixnerix.Common.Util.GetDayOfWeekFromDayIndex(dayOfRule);
        ri.item.Compensation = oldCompensation;
        ri.item.CompensationType = oldCostType;

        return eventTimeForThisRuleInMinutes;
    }

    /// <summary>
    /// Prices one rule over a span and returns the raised eventCost. With a holiday, the rule's day
    /// switches to the holiday's tblRuleDayToUse, so that day's window and enabled flag apply; on a
    /// holiday-only day, Compensation and CompensationType become the holiday's. These fields live
    /// on shared objects, so they are restored after the try whatever happens.
    /// </summary>
    private static decimal CalcCompensationForRule(TimeSpan? unitTimeStart, TimeSpan? unitTimeEnd, TimeSpan timeStart, TimeSpan timeEnd, int timeUnitInMinutes, RuleListItem ri, decimal eventCost, decimal currentHourCost, bool isNext, ref Dictionary<string, decimal> ruleCost, tblHolidays holiday, tblEvent currEvent)
    {
        int dayOfRule = (int)ri.day;
        int oldCostType = ri.item.CompensationType.Value;
        decimal oldCompensation = ri.item.Compensation.Value;
        DayOfWeek rightDay = currEvent.dateStart.DayOfWeek;


        if (holiday != null)
        {
            ri.day = Ixnerix.Common.Util.GetDayOfWeekFromDayIndex((int)holiday.tblRuleDayToUse);
            rightDay = ri.day;
            if (holiday.useOnlyHolidayCompForThisDay)
            {
                ri.item.Compensation = holiday.compensation;
                ri.item.CompensationType = holiday.compensationType;
            }
        }

        // Any exception while pricing is swallowed: eventCost comes back unchanged for this rule
        // and nothing is saved, but the restore below still runs.
        try
        {
            if (CheckIfRuleIsEnabled(rightDay, ri) || (holiday != null && holiday.useOnlyHolidayCompForThisDay))
            {
                decimal totEventTimeForThisRuleInMinutes = 0;
                totEventTimeForThisRuleInMinutes = GetEventTimeForThisRule(unitTimeStart, unitTimeEnd, timeStart, timeEnd, ri, timeUnitInMinutes, currEvent, holiday);
                // dayOfRule is the day from before any holiday switch, so the amount is saved
                // under the event's own weekday key even when a holiday's day was used to price
                // it.
                eventCost = CalcEventCostAndSetValueForRule(eventCost, currentHourCost, timeUnitInMinutes, totEventTimeForThisRuleInMinutes, ri, isNext, ref ruleCost, dayOfRule);
            }
        }
        catch
        {
        }
        ri.day = Ixnerix.Common.Util.GetDayOfWeekFromDayIndex(dayOfRule);
        ri.item.Compensation = oldCompensation;
        ri.item.CompensationType = oldCostType;

        return eventCost;
    }

    #endregion

    /// <summary>
    /// Adds value under "pkId_dayIndex" using DayOfWeek numbering (Sunday 0, Monday 1). With isNext
    /// the index drops by one and is clamped at 0: rule R1 on Monday saves to R1_1, or to R1_0 with
    /// isNext, and Sunday with isNext turns -1 into 0. Repeated keys accumulate.
    /// </summary>
    private static void SaveValue(decimal value, string pkId, DayOfWeek day, bool isNext, ref Dictionary<string, decimal> ruleCost)
    {
        string dicKey = pkId + "_";

        if (isNext)
        {
            int nextDay = (int)day - 1;

            if (nextDay == -1)
            {
                nextDay = 0;
            }

            dicKey = dicKey + nextDay;
        }
        else
        {
            dicKey = dicKey + (int)day;
        }

        if (ruleCost.ContainsKey(dicKey) == false)
        {
            ruleCost.Add(dicKey, value);
        }
        else
        {
            ruleCost[dicKey] += value;
        }
    }

    /// <summary>
    /// Amount for one rule. CompensationType 0 is an hourly amount: 40 for 90 minutes gives 40 / 60
    /// * 90 = 60. Type 1 is a percentage of the base passed in as currentHourCost, which here is an
    /// amount, not a rate: 50 percent of 180 gives 90. Zero or negative minutes, or any other type,
    /// give 0.
    /// </summary>
    private static decimal GetCost(tblRules rule, decimal min, decimal currentHourCost)
    {
        if (min > 0)
        {
            if (rule.CompensationType == 0)
            {
                decimal result = (decimal)(rule.Compensation / 60 * Convert.ToDecimal(min));
                return result;
            }
            if (rule.CompensationType == 1)
            {
                decimal result = currentHourCost * ((decimal)rule.Compensation / 100);
                return result;
            }
        }
        return 0;
    }

    /// <summary>
    /// Reads the rule's window for the weekday (Monday = Day1 to Sunday = Day7) by formatting each
    /// stored value and parsing it back as a TimeSpan. The default case only runs for values
    /// outside DayOfWeek and leaves the caller's values untouched; callers in this class pass
    /// TimeSpan.Zero.
    /// </summary>
    private static void GetRule(ref TimeSpan tsRuleStart, ref TimeSpan tsRuleStop, DayOfWeek day, tblRules rule)
    {
        switch (day)
        {
            case DayOfWeek.Friday:
                tsRuleStart = TimeSpan.Parse(rule.Day5DateStart.ToString());
                tsRuleStop = TimeSpan.Parse(rule.Day5DateStop.ToString());
                return;
            case DayOfWeek.Monday:
                tsRuleStart = TimeSpan.Parse(rule.Day1DateStart.ToString());
                tsRuleStop = TimeSpan.Parse(rule.Day1DateStop.ToString());
                return;
            case DayOfWeek.Saturday:
                tsRuleStart = TimeSpan.Parse(rule.Day6DateStart.ToString());
                tsRuleStop = TimeSpan.Parse(rule.Day6DateStop.ToString());
                return;
            case DayOfWeek.Sunday:
                tsRuleStart = TimeSpan.Parse(rule.Day7DateStart.ToString());
                tsRuleStop = TimeSpan.Parse(rule.Day7DateStop.ToString());
                return;
            case DayOfWeek.Thursday:
                tsRuleStart = TimeSpan.Parse(rule.Day4DateStart.ToString());
                tsRuleStop = TimeSpan.Parse(rule.Day4DateStop.ToString());
                return;
            case DayOfWeek.Tuesday:
                tsRuleStart = TimeSpan.Parse(rule.Day2DateStart.ToString());
                tsRuleStop = TimeSpan.Parse(rule.Day2DateStop.ToString());
                return;
            case DayOfWeek.Wednesday:
                tsRuleStart = TimeSpan.Parse(rule.Day3DateStart.ToString());
                tsRuleStop = TimeSpan.Parse(rule.Day3DateStop.ToString());
                return;
            default:
                return;
        }
    }

    /// <summary>
    /// Minutes that DateHelper reports between the given span and the rule's window for ri.day.
    /// keepDatesOnSameDay is false on a holiday and true otherwise.
    /// </summary>
    private static decimal GetTime(TimeSpan dateStart, TimeSpan dateEnd, RuleListItem ri, bool isHoliday)
    {
        TimeSpan tsStart = dateStart;

        TimeSpan tsStop = dateEnd;

        TimeSpan tsRuleStart = TimeSpan.Zero;

        TimeSpan tsRuleStop = TimeSpan.Zero;

        GetRule(ref tsRuleStart, ref tsRuleStop, ri.day, ri.item);

        decimal tempSum = DateHelper.GetOverLapingTimeSpanInMinutes(tsStart, tsStop, tsRuleStart, tsRuleStop, !isHoliday);

        return tempSum;

    }

    /// <summary>
    /// Base wage plus rule extras, only for normal, staff-timer-created and user-report events and
    /// only with a positive hourly cost; otherwise eventCoreCost and ruleCost stay as they were.
    /// With 200 per hour and a TimeUnit of 480: no absence gives 1600, "Sjuk 80%" gives 160 / 60 *
    /// 480 = 1280, and another 120 minute absence gives 200 / 60 * 360 = 1200. The reduced rate
    /// also goes to CalculateRuleCost.
    /// </summary>
    public static void CalculateCost(DateTime currentEventDateStart, tblEvent currentEvent, decimal currentHourCost, ref decimal eventCoreCost, ref List<tblRules> ruleList, ref Dictionary<string, decimal> ruleCost)
    {
        if (currentEvent.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.NORMAL_EVENT || currentEvent.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.STAFF_TIMER_CREATED || currentEvent.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.EVENT_CREATED_FROM_USER_REPORT)
        {
            if (currentHourCost > 0)
            {
                if (currentEvent.tblEventAbsence != null && currentEvent.tblEventAbsence.Count > 0)
                {
                    if (currentEvent.tblEventAbsence.First().tblAbsence.absenceName == "Sjuk 80%")
                    {
                        currentHourCost = currentHourCost * sicknessCoverage;
                        eventCoreCost = currentHourCost / 60 * (decimal)currentEvent.tblEventType.TimeUnit;
                    }
                    else
                    {
                        eventCoreCost = currentHourCost / 60 * (decimal)(currentEvent.tblEventType.TimeUnit - currentEvent.tblEventAbsence.First().timeInMinutes);
                    }

                }
                else
                {
                    eventCoreCost = currentHourCost / 60 * (decimal)currentEvent.tblEventType.TimeUnit;
                }

                CalculateRuleCost(ruleList, currentEventDateStart, currentEvent, currentHourCost, ruleCost, false);

            }
        }
    }

    /// <summary>
    /// Percent entries charge compValue percent of the minute wage: 300 per hour, 60 minutes and 50
    /// give 300 / 60 * 60 * 0.5 = 150. Other entries use compValue as an hourly amount: 120 for 30
    /// minutes gives 60.
    /// </summary>
    public static decimal GetOBCostFromOB(EventOB ob, decimal hourCost)
    {
        decimal total = 0;

        if(ob.isPercent)
        {
            total = total + (hourCost / 60 * ob.minutes) * (ob.compValue / 100);
        }
        else
        {
            total = total + (ob.compValue / 60 * ob.minutes);
        }

        return total;
    }

    /// <summary>
    /// Same formula as GetOBCostFromOB, summed over the event's OB entries. OB must be non-null; an
    /// empty collection gives 0.
    /// </summary>
    public static decimal GetTotalOBCostFromEvent(tblEvent evt, decimal hourCost)
    {
        decimal total = 0;

        foreach (var ob in evt.OB)
        {
            if(ob.isPercent)
            {
                total = total + (hourCost / 60 * ob.minutes) * (ob.compValue / 100);
            }
            else
            {
                total = total + (ob.compValue / 60 * ob.minutes);
            }
        }

        return total;
    }

    /// <summary>
    /// Rule costs as a list, one row per priced item. The base wage is set as in CalculateCost,
    /// except that a non-sick absence uses Absence.minutes. Each OB entry is priced on its own,
    /// then each valid CompensationType 1 rule adds a percentage of base + OB + earlier rule
    /// amounts, in CalculateOrder order. Rules of other types give no row. A non-positive hourly
    /// cost returns an empty list and leaves eventCoreCost alone.
    /// </summary>
    public static List<RuleCost> CalculateNewCost(tblEvent currentEvent, decimal currentHourCost, ref decimal eventCoreCost, List<tblRules> ruleList)
    {
        List<RuleCost> result = new List<RuleCost>();

        if (currentHourCost > 0)
        {

            // Validity bounds are inclusive. A rule whose DateValidFrom or DateValidTo falls on the
            // event's date is applied that day.
            List<tblRules> ruleListOb = ruleList.Where(e => e.DateValidFrom <= currentEvent.dateStart.Date && e.DateValidTo >= currentEvent.dateStart.Date).OrderBy(f => f.CalculateOrder).ToList();

            decimal evtOBCost = 0;

            if (currentEvent.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.NORMAL_EVENT || currentEvent.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.STAFF_TIMER_CREATED || currentEvent.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.EVENT_CREATED_FROM_USER_REPORT)
            {
                if (currentHourCost > 0)
                {
                    if (currentEvent.tblEventAbsence != null && currentEvent.tblEventAbsence.Count > 0)
                    {
                        if (currentEvent.tblEventAbsence.First().tblAbsence.absenceName == "Sjuk 80%")
                        {
                            // The sick rate is lowered here, so percentage OB entries further down
                            // are also charged at 80 percent.
                            currentHourCost = currentHourCost * sicknessCoverage;
                            eventCoreCost = currentHourCost / 60 * (decimal)currentEvent.tblEventType.TimeUnit;
                        }
                        else
                        {
                            eventCoreCost = currentHourCost / 60 * (decimal)(currentEvent.tblEventType.TimeUnit - currentEvent.Absence.minutes);
                        }
                    }
                    else
                    {
                        eventCoreCost = currentHourCost / 60 * (decimal)currentEvent.tblEventType.TimeUnit;
                    }
                }
            }

            // Each OB entry gets its own row keyed by its fkOBType, while their total, evtOBCost,
            // feeds the percentage base below.
            if (currentEvent.OB != null && currentEvent.OB.Count() > 0)
            {
                evtOBCost = GetTotalOBCostFromEvent(currentEvent, currentHourCost);

                foreach(var ob in currentEvent.OB)
                {
                    result.Add(new RuleCost
                    {
                        PkId = ob.fkOBType.ToString(),
                        Name = ob.name,
                        Cost = GetOBCostFromOB(ob, currentHourCost)
                    });
                }
            }
            

            decimal cost2 = 0;

            foreach (tblRules rule in ruleListOb)
            {
                if (rule.Compensation != null && rule.CompensationType != null)
                {
                    if (rule.CompensationType.Value == 1)
                    {
                        // Chained percentages: base 1000 and OB 100 with rules of 10 and 5 percent
                        // give 110, then (1000 + 100 + 110) * 0.05 = 60.5.
                        decimal oldCost = (eventCoreCost + evtOBCost + cost2) * ((decimal)rule.Compensation / 100);

                        result.Add(new RuleCost
                        {
                            PkId = rule.pkId,
                            Name = rule.Name,
                            Cost = oldCost
                        });

                        cost2 = cost2 + oldCost;
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Cost as a share of turnover divided by 1.25, formatted with "p0": cost 100 against 1250
    /// gives 100 / 1000 = 0.1, shown as 10 percent in the current culture's format. Zero turnover
    /// gives "0%" or "100%"; zero cost with positive turnover gives "-100%".
    /// </summary>
    public static string GetCostDivdedByNetTurnover(decimal cost, decimal grossTurnover)
    {
        if (grossTurnover == 0 && cost == 0)
        {
            return "0%";
        }

        if (grossTurnover == 0 && cost > 0)
        {
            return "100%";
        }

        if (grossTurnover > 0 && cost == 0)
        {
            return "-100%";
        }

        string result;

        // Negative turnover leaves netTurnover at 0, so the division throws DivideByZeroException
        // and the result is "-". A negative cost with zero turnover also reaches this point and
        // ends the same way.
        try
        {
            decimal netTurnover = 0;

            if (grossTurnover > 0)
            {
                netTurnover = grossTurnover / ((decimal)1.25);
            }

            result = (cost / netTurnover).ToString("p0");
        }
        catch (Exception)
        {
            result = "-";
        }

        return result;
    }

    ///
    /// NEW RULE
    ///
    public static string GetNetCostDivdedByNetTurnover(decimal cost, decimal grossTurnover)
    {
        // Same rules as GetCostDivdedByNetTurnover, but grossTurnover is used as it is: cost 250
        // against 1000 gives 0.25, shown as 25 percent. DayCost.CostDividedByTurnover uses this
        // form.
        if (grossTurnover == 0 && cost == 0)
        {
            return "0%";
        }

        if (grossTurnover == 0 && cost > 0)
        {
            return "100%";
        }

        if (grossTurnover > 0 && cost == 0)
        {
            return "-100%";
        }

        string result;

        try
        {
            decimal netTurnover = 0;

            if (grossTurnover > 0)
            {
                netTurnover = grossTurnover;
            }

            result = (cost / netTurnover).ToString("p0");
        }
        catch (Exception)
        {
            result = "-";
        }

        return result;
    }

    #region New Rule

    /// <summary>
    /// Turnover for one date of one schema: sums that weekday's field over this schema's records
    /// whose startMondayDate equals the Monday that GlobalFunctions returns for the date. Records
    /// with a null day are skipped by Sum. The goal percentage is also set on tmpDay, but only
    /// TurnOver is returned.
    /// </summary>
    public static decimal GetTurnOverFromTurnOverListAndSchemaAndDate(List<tblWeekTurnoverSchema> turnOverList, tblSchema currentSchema, DateTime date)
    {
        DayCost tmpDay = new DayCost();

        DateTime dMonday = GlobalFunctions.GetMondayFromDate(date);
        switch (date.DayOfWeek)
        {
            case DayOfWeek.Monday:

                tmpDay.TurnOver = (decimal)turnOverList.Where(f => f.FkSchemaId == currentSchema.pkId && f.startMondayDate == dMonday).Sum(t => t.turnoverMonday).Value;
                tmpDay.PrefferedCostPrc = Math.Round(currentSchema.persCostGoalPrcMonday, 2);


                break;
            case DayOfWeek.Tuesday:
                tmpDay.TurnOver = (decimal)turnOverList.Where(f => f.FkSchemaId == currentSchema.pkId && f.startMondayDate == dMonday).Sum(t => t.turnoverTuesday).Value;
                tmpDay.PrefferedCostPrc = Math.Round(currentSchema.persCostGoalPrcTuesday, 2);

                break;
            case DayOfWeek.Wednesday:
                tmpDay.TurnOver = (decimal)turnOverList.Where(f => f.FkSchemaId == currentSchema.pkId && f.startMondayDate == dMonday).Sum(t => t.turnoverWednesday).Value;
                tmpDay.PrefferedCostPrc = Math.Round(currentSchema.persCostGoalPrcWednesday, 2);

                break;
            case DayOfWeek.Thursday:
                tmpDay.TurnOver = (decimal)turnOverList.Where(f => f.FkSchemaId == currentSchema.pkId && f.startMondayDate == dMonday).Sum(t => t.turnoverThursday).Value;
                tmpDay.PrefferedCostPrc = Math.Round(currentSchema.persCostGoalPrcThursday, 2);


                break;
            case DayOfWeek.Friday:
                tmpDay.TurnOver = (decimal)turnOverList.Where(f => f.FkSchemaId == currentSchema.pkId && f.startMondayDate == dMonday).Sum(t => t.turnoverFriday).Value;
                tmpDay.PrefferedCostPrc = Math.Round(currentSchema.persCostGoalPrcFriday, 2);


                break;
            case DayOfWeek.Saturday:
                tmpDay.TurnOver = (decimal)turnOverList.Where(f => f.FkSchemaId == currentSchema.pkId && f.startMondayDate == dMonday).Sum(t => t.turnoverSaturday).Value;
                tmpDay.PrefferedCostPrc = Math.Round(currentSchema.persCostGoalPrcSaturday, 2);


                break;
            case DayOfWeek.Sunday:
                tmpDay.TurnOver = (decimal)turnOverList.Where(f => f.FkSchemaId == currentSchema.pkId && f.startMondayDate == dMonday).Sum(t => t.turnoverSunday).Value;
                tmpDay.PrefferedCostPrc = Math.Round(currentSchema.persCostGoalPrcSunday, 2);

                break;
            default:
                break;
        }
        return tmpDay.TurnOver;
    }

    /// <summary>
    /// Builds one DayCost. For each event that has a type, the user is found in allCompanyUsers and
    /// the event is priced with CalculateNewCost; its base wage goes into the day total and its
    /// rule amounts are summed per PkId. Events of unknown users, or of users without an extended
    /// record, add nothing.
    /// </summary>
    public static DayCost GetNewRuleCostForDay(tblSchema currentSchema, DateTime start, List<tblEvent> eventList, List<tblRules> ruleList, List<tblWeekTurnoverSchema> turnOverList, List<tblUsers> allCompanyUsers)
    {
        // Beräkning
        Dictionary<string, decimal> dictionaryRuleCost = new Dictionary<string, decimal>(); // <Rule pkId_dayOfWeek, Cost>

        UserManger um = new UserManger();

        decimal totalDayCost = 0;

        DayCost result = new DayCost();
        result.Date = start;

        foreach (tblEvent currEvent in eventList)
        {
            tblEventType currType = currEvent.tblEventType;

            if (currType != null)
            {
                // Events whose first absence is marked isWholeEvent are skipped unless that
                // absence is the sick one, which is still paid at the reduced rate.
                // tblEventAbsence must not be null.
                if (currEvent.tblEventAbsence.Count == 0 || (currEvent.tblEventAbsence.Count > 0 && (!currEvent.tblEventAbsence.First().isWholeEvent || currEvent.tblEventAbsence.First().tblAbsence.absenceName == "Sjuk 80%")))
                {
                    tblUsers user = allCompanyUsers.Where(us => us.pkId == currEvent.FkUserId).FirstOrDefault();

                    if (user != null)
                    {
                        tblUsersExtended userExt = user.tblUsersExtended.FirstOrDefault();

                        if (userExt != null)
                        {
                            decimal eventCoreCost = 0;

                            // The logged-in user's company is passed for every event's salary
                            // lookup.
                            decimal currentHourCost = um.GetSalaryFromDate(currEvent.dateStart, user.pkId, userExt.hourSalery, IxbeDex.CurrentUser.CompanyId);

                            // Calculate Cost and store it for each day.
                            List<RuleCost> tmpRuleList = CalculateNewCost(currEvent, currentHourCost, ref eventCoreCost, ruleList);

                            foreach (RuleCost rule in tmpRuleList)
                            {
                                // Every key ends in "_1" whatever the weekday, so each PkId has a
                                // single bucket; the join below strips the suffix again.
                                if (!dictionaryRuleCost.ContainsKey(rule.PkId + "_" + 1))
                                {
                                    dictionaryRuleCost.Add(rule.PkId + "_" + 1, rule.Cost);
                                }
                                else
                                {
                                    dictionaryRuleCost[rule.PkId + "_" + 1] += rule.Cost;
                                }
                            }

                            totalDayCost = totalDayCost + eventCoreCost;
                        }
                    }
                }
            }
        }

        // Rounded to 2 decimals. Rule amounts are rounded separately below, so TotalDayCost can
        // differ by rounding from the unrounded sum.
        result.EventCoreCost = Math.Round(totalDayCost, 2);

        if (currentSchema != null)
        {
            // This sums the day's field over the whole turnOverList, with no schema or week
            // filter, so the caller must pass only the relevant records. A null currentSchema
            // leaves TurnOver and PrefferedCostPrc at 0.
            switch (start.DayOfWeek)
            {
                case DayOfWeek.Monday:

                    result.TurnOver = (decimal)turnOverList.Sum(t => t.turnoverMonday).Value;
                    result.PrefferedCostPrc = Math.Round(currentSchema.persCostGoalPrcMonday, 2);


                    break;
                case DayOfWeek.Tuesday:

                    result.TurnOver = (decimal)turnOverList.Sum(t => t.turnoverTuesday).Value;
                    result.PrefferedCostPrc = Math.Round(currentSchema.persCostGoalPrcTuesday, 2);

                    break;
                case DayOfWeek.Wednesday:

                    result.TurnOver = (decimal)turnOverList.Sum(t => t.turnoverWednesday).Value;
                    result.PrefferedCostPrc = Math.Round(currentSchema.persCostGoalPrcWednesday, 2);

                    break;
                case DayOfWeek.Thursday:

                    result.TurnOver = (decimal)turnOverList.Sum(t => t.turnoverThursday).Value;
                    result.PrefferedCostPrc = Math.Round(currentSchema.persCostGoalPrcThursday, 2);


                    break;
                case DayOfWeek.Friday:

                    result.TurnOver = (decimal)turnOverList.Sum(t => t.turnoverFriday).Value;
                    result.PrefferedCostPrc = Math.Round(currentSchema.persCostGoalPrcFriday, 2);


                    break;
                case DayOfWeek.Saturday:

                    result.TurnOver = (decimal)turnOverList.Sum(t => t.turnoverSaturday).Value;
                    result.PrefferedCostPrc = Math.Round(currentSchema.persCostGoalPrcSaturday, 2);


                    break;
                case DayOfWeek.Sunday:

                    result.TurnOver = (decimal)turnOverList.Sum(t => t.turnoverSunday).Value;
                    result.PrefferedCostPrc = Math.Round(currentSchema.persCostGoalPrcSunday, 2);

                    break;
                default:
                    break;
            }
        }

        // Left join from ruleList to the per-PkId totals on the part of the key before the first
        // "_". A rule with no total gets the default pair and a cost of 0. Totals whose PkId
        // matches no rule are dropped, and a pkId that itself contains "_" never matches.
        List<RuleCost> rCosts = (from l in ruleList
                                 join r in dictionaryRuleCost on l.pkId equals r.Key.Substring(0, r.Key.IndexOf("_")) into g
                                 from r in g.DefaultIfEmpty()
                                 select new RuleCost
                                 {
                                     PkId = l.pkId,
                                     Cost = Math.Round(r.Value, 2),
                                     Name = l.Name
                                 }).ToList();

        if (rCosts.Count == 0)
        {
            rCosts = (from l in ruleList
                      select new RuleCost
                      {
                          PkId = l.pkId,
                          Cost = 0,
                          Name = l.Name
                      }).ToList();
        }

        result.RuleCosts = rCosts;

        return result;
    }

    /// <summary>
    /// One day's totals. TotalDayCost is EventCoreCost plus the sum of RuleCosts, so RuleCosts must
    /// be set before any total property is read.
    /// </summary>
    public class DayCost
    {
        public List<RuleCost> RuleCosts { get; set; }

        public decimal PrefferedCostPrc { get; set; }

        /// <summary>
        /// Turnover needed to meet the cost goal: 1000 of cost at a 25 percent goal gives 1000 /
        /// 0.25 = 4000. Goals below 1 return 0, which also keeps the division away from zero.
        /// </summary>
        public decimal TurnOverGoal
        {
            get
            {
                if (PrefferedCostPrc < 1)
                {
                    return 0;
                }

                decimal result = Math.Round(TotalDayCost / (PrefferedCostPrc / 100), 2);

                return result;

            }
        }

        public string TurnOverGoalLbl
        {
            get
            {
                // "C0" formats as currency with no decimals in the current culture.
                return TurnOverGoal.ToString("C0");
            }
        }

        public decimal TurnOver { get; set; }

        public string TurnOverLbl
        {
            get
            {
                return TurnOver.ToString("C0");
            }
        }

        public decimal EventCoreCost { get; set; }

        public DateTime Date { get; set; }

        /// <summary>
        /// Uses the net variant, so TurnOver is compared with cost without the 1.25 division.
        /// </summary>
        public string CostDividedByTurnover
        {
            get
            {
                return GetNetCostDivdedByNetTurnover(TotalDayCost, TurnOver);
            }
        }

        public string TotalDayCostLbl
        {
            get
            {
                return TotalDayCost.ToString("C0");
            }
        }

        public decimal TotalDayCost
        {
            get
            {
                return TotalDayRuleCost + EventCoreCost;
            }
        }

        public decimal TotalDayRuleCost
        {
            get
            {
                decimal result = 0;

                foreach (var rc in RuleCosts)
                {
                    result = result + rc.Cost;
                }

                return result;
            }
        }

    }

    /// <summary>
    /// One rule's amount for display. Browsable(false) hides CostLbl from components that honour
    /// BrowsableAttribute, such as property grids.
    /// </summary>
    public class RuleCost
    {
        public string Name { get; set; }

        public string PkId { get; set; }

        public decimal Cost { get; set; }

        [Browsable(false)]
        public string CostLbl
        {
            get
            {
                decimal c = Cost;

                // A zero cost shows "-" instead of a formatted 0.
                if (Cost == 0)
                {
                    return "-";
                }
                else
                {
                    return Cost.ToString("C0");
                }

            }
        }
    }

    #endregion
}
