/*
 * Serves page-static web methods that compute daily staff cost and scheduled hours for the current
 * schema or company. The cost methods load events, rules, company users and weekly turnover once
 * for a date range. They then step one day at a time, slice events by exact start date and
 * turnover by the Monday of that week, and pass each day to a per-day calculator that returns a
 * DayCost. The hour methods group a schema's events by user and sum event-type time units minus
 * absence minutes, giving minutes, rounded hours and display strings. The nested classes carry
 * these results back to the caller.
 */
using System.Web.UI.WebControls;
using System.Web.Services;
using System.Data;
using Ixnerix.DataAccessLayer;
using System.Collections.Generic;
using System;
using System.Linq;

public partial class MethodProxy_Financial : System.Web.UI.Page
{
    /// <summary>
    /// Passes zero days, so the inclusive loop in GetRuleCostForPeriod runs exactly once and the
    /// result is a one-element list for the given date.
    /// </summary>
    [WebMethod]
    public static object GetRuleCostForCurrentDay(string date)
    {
        return GetRuleCostForPeriod(date, 0);
    }

    /// <summary>
    /// Returns one DayCost per day from startDate through startDate plus days, both inclusive, so
    /// days = 6 from a Monday gives seven entries, Monday to Sunday. A negative days value skips
    /// the loop and returns an empty list. Unlike GetRuleCostForPeriod, it drops company rules
    /// named with an "OB" prefix, puts rules built from the events ahead of the rest, and leaves
    /// each day's calculation to RuleHelper.GetNewRuleCostForDay.
    /// </summary>
    [WebMethod]
    public static object GetNewRuleCostForPeriod(string startDate, int days)
    {
        // The logged-out check helper runs before any date parsing or data loading.
        GlobalFunctions.AjaxUserLoggedOutMessage("../");
        // start is the loop cursor and is advanced one day per pass. DateTime.Parse throws a
        // FormatException on text it cannot read as a date.
        DateTime start = DateTime.Parse(startDate);

        DateTime Todate = DateTime.Parse(startDate);
        // MyDate is the last day included in the loop.
        DateTime MyDate = Todate.AddDays(days);
        string schemaId = CurrentState.CurrentSchema.pkId;
        Ixnerix.BusinessLogic.UserManger um = new Ixnerix.BusinessLogic.UserManger();

        // Fetches events from one day before the range to one day after it and keeps only those
        // without a repeater template id. Each day later takes only the events whose dateStart
        // equals the cursor exactly.
        List<Ixnerix.DataAccessLayer.tblEvent> eventList = Ixnerix.BusinessLogic.SchemaManager.Instance.GetEventFromDateIdAndSchema(start.AddDays(-1), MyDate.AddDays(1), schemaId).Where(e => e.FkSchemaRepeaterTemplateId == null).ToList<Ixnerix.DataAccessLayer.tblEvent>();
        // Loads the company's rules as of the start date, skips names beginning with "OB", and
        // sorts by CalculateOrder so the per-day calculator receives them in that order.
        List<Ixnerix.DataAccessLayer.tblRules> ruleList = Ixnerix.BusinessLogic.SchemaManager.Instance.GetRulesFromCompanyId(IxbeDex.CurrentUser.CompanyId, start).Where(r => !r.Name.StartsWith("OB")).OrderBy(r => r.CalculateOrder).ToList<Ixnerix.DataAccessLayer.tblRules>();

        // Inserting at index 0 puts the event-derived rules ahead of every sorted company rule.
        ruleList.InsertRange(0, RuleHelper.AddRulesFromEventOb(eventList));


        // The full user list is loaded once per call, so the per-day calculation can find each
        // event's user in memory.
        List<Ixnerix.DataAccessLayer.tblUsers> allCompanyUsers = um.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "");

        // Turnover is fetched from the day before the Monday of the start week up to the day after
        // MyDate, then narrowed to the current schema. For example, a start on Wednesday the 10th
        // gives Monday the 8th, so the fetch begins on the 7th.
        List<Ixnerix.DataAccessLayer.tblWeekTurnoverSchema> turnOverList = RuleHelper.GetTurnoverWeekByCompanyId(IxbeDex.CurrentUser.CompanyId, GlobalFunctions.GetMondayFromDate(start).AddDays(-1), MyDate.AddDays(1)).Where(t => t.tblSchema.pkId == CurrentState.CurrentSchema.pkId).ToList<Ixnerix.DataAccessLayer.tblWeekTurnoverSchema>();

        List<RuleHelper.DayCost> temp = new List<RuleHelper.DayCost>();
        while (start <= MyDate)
        {
            // All days of one week map to the same Monday, so they share the same turnover rows.
            DateTime startDateTurnOver = GlobalFunctions.GetMondayFromDate(start);
            List<Ixnerix.DataAccessLayer.tblWeekTurnoverSchema> currTurnoverList = turnOverList.Where(l => (l.startMondayDate == startDateTurnOver)).ToList<Ixnerix.DataAccessLayer.tblWeekTurnoverSchema>();
            // The events passed for this day are those whose dateStart equals start exactly,
            // including its time of day.
            var v = GetNewRuleCostForDay(CurrentState.CurrentSchema, start, eventList.Where(e => (e.dateStart == start)).ToList<Ixnerix.DataAccessLayer.tblEvent>(), ruleList, currTurnoverList, allCompanyUsers);
            temp.Add(v);
            start = start.AddDays(1);
        }
        return temp;
    }

    /// <summary>
    /// Forwards to the RuleHelper calculation with its arguments unchanged.
    /// </summary>
    private static RuleHelper.DayCost GetNewRuleCostForDay(Ixnerix.DataAccessLayer.tblSchema currentSchema, DateTime start, List<Ixnerix.DataAccessLayer.tblEvent> eventList, List<Ixnerix.DataAccessLayer.tblRules> ruleList, List<Ixnerix.DataAccessLayer.tblWeekTurnoverSchema> turnOverList, List<Ixnerix.DataAccessLayer.tblUsers> allCompanyUsers)
    {
        return RuleHelper.GetNewRuleCostForDay(currentSchema, start, eventList, ruleList, turnOverList, allCompanyUsers);
    }

    /// <summary>
    /// Follows the same day-by-day loop as GetNewRuleCostForPeriod, but it keeps every company
    /// rule, adds no event-derived rules, and computes each day with the local GetRuleCostForDay,
    /// which uses the UserManger instance for salary lookups.
    /// </summary>
    [WebMethod]
    public static object GetRuleCostForPeriod(string startDate, int days)
    {
        GlobalFunctions.AjaxUserLoggedOutMessage("../");
        DateTime start = DateTime.Parse(startDate);

        DateTime Todate = DateTime.Parse(startDate);
        DateTime MyDate = Todate.AddDays(days);
        string schemaId = CurrentState.CurrentSchema.pkId;
        Ixnerix.BusinessLogic.UserManger um = new Ixnerix.BusinessLogic.UserManger();

        // Events with a repeater template id are left out here too. The range is padded one day on
        // each side, and each day later uses only exact dateStart matches.
        List<Ixnerix.DataAccessLayer.tblEvent> eventList = Ixnerix.BusinessLogic.SchemaManager.Instance.GetEventFromDateIdAndSchema(start.AddDays(-1), MyDate.AddDays(1), schemaId).Where(e => e.FkSchemaRepeaterTemplateId == null).ToList<Ixnerix.DataAccessLayer.tblEvent>();
        List<Ixnerix.DataAccessLayer.tblRules> ruleList = Ixnerix.BusinessLogic.SchemaManager.Instance.GetRulesFromCompanyId(IxbeDex.CurrentUser.CompanyId, start).OrderBy(r => r.CalculateOrder).ToList<Ixnerix.DataAccessLayer.tblRules>();


        List<Ixnerix.DataAccessLayer.tblUsers> allCompanyUsers = um.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "");

        List<Ixnerix.DataAccessLayer.tblWeekTurnoverSchema> turnOverList = RuleHelper.GetTurnoverWeekByCompanyId(IxbeDex.CurrentUser.CompanyId, GlobalFunctions.GetMondayFromDate(start).AddDays(-1), MyDate.AddDays(1)).Where(t => t.tblSchema.pkId == CurrentState.CurrentSchema.pkId).ToList<Ixnerix.DataAccessLayer.tblWeekTurnoverSchema>();

        List<RuleHelper.DayCost> temp = new List<RuleHelper.DayCost>();
        while (start <= MyDate)
        {
            DateTime startDateTurnOver = GlobalFunctions.GetMondayFromDate(start);
            List<Ixnerix.DataAccessLayer.tblWeekTurnoverSchema> currTurnoverList = turnOverList.Where(l => (l.startMondayDate == startDateTurnOver)).ToList<Ixnerix.DataAccessLayer.tblWeekTurnoverSchema>();
            temp.Add(GetRuleCostForDay(start, eventList.Where(e => (e.dateStart == start)).ToList<Ixnerix.DataAccessLayer.tblEvent>(), ruleList, currTurnoverList, allCompanyUsers, um));
            start = start.AddDays(1);
        }
        return temp;
    }

    /// <summary>
    /// Converts the counted minutes to hours rounded to two decimals and boxes the result as
    /// object. For example, 135 minutes gives 2.25 and 100 minutes gives 1.67.
    /// </summary>
    public static object GetHoursForUser(string startDate, string endDate, string userId, string schemaId, List<Ixnerix.DataAccessLayer.tblEvent> eventList)
    {
        return Math.Round(((decimal)GetMinutesForUser(startDate, endDate, userId, schemaId, eventList) / 60),2);
    }

    /// <summary>
    /// Does the same conversion as GetHoursForUser, but on the OB-weighted minutes from
    /// GetCalcMinutesForUser.
    /// </summary>
    public static object GetCalcHoursForUser(string startDate, string endDate, string userId, string schemaId, List<Ixnerix.DataAccessLayer.tblEvent> eventList)
    {
        return Math.Round(((decimal)GetCalcMinutesForUser(startDate, endDate, userId, schemaId, eventList) / 60),2);
    }

    /// <summary>
    /// Returns the worked minutes for the given event list within [start, end], both inclusive, and
    /// never returns less than zero. For example, three counted events of 480 each with 240 absence
    /// minutes give 1440 - 240 = 1200.
    /// </summary>
    private static int GetMinutesForUser(string startDate, string endDate, string userId, string schemaId, List<Ixnerix.DataAccessLayer.tblEvent> eventList)
    {
        DateTime start = DateTime.Parse(startDate);
        DateTime end = DateTime.Parse(endDate);
        if (string.IsNullOrEmpty(schemaId))
            schemaId = CurrentState.CurrentSchema.pkId;
        // The dates are parsed at whatever time the strings carry, so a date-only end string
        // bounds the range at midnight of that day.
        eventList = eventList.Where(e => e.dateStart >= start && e.dateStart <= end).ToList<Ixnerix.DataAccessLayer.tblEvent>();
        // An event counts as work when it has no repeater template and classification 0, or when
        // its classification is 5 or 10 whatever its template. Its event type's TimeUnit is summed
        // as minutes.
        var minTotalForUser = eventList.Where(e => ((e.FkSchemaRepeaterTemplateId == null && e.tblEventType.FkEventTypeClassificationId == 0) || e.tblEventType.FkEventTypeClassificationId == 5 || e.tblEventType.FkEventTypeClassificationId == 10)).ToList<Ixnerix.DataAccessLayer.tblEvent>().Sum(s => s.tblEventType.TimeUnit);
        // Absence minutes are taken from every event in the date range with a set Absence, not
        // only from the events counted above.
        var absenceMinTotalForUser = eventList.Where(e => e.Absence != null ? e.Absence.isSet : false).Sum(e => e.Absence.minutes);
        var totalForUser = minTotalForUser - absenceMinTotalForUser;
        // A result at or below zero is returned as 0.
        if (totalForUser > 0)
            return totalForUser;
        return 0;
    }

    /// <summary>
    /// Works like GetMinutesForUser but replaces each counted event's OB minutes with a weighted
    /// value. Percent entries count as minutes times (1 + compValue / 100), and other entries count
    /// at face value, so they cancel out. For example, 480 event minutes with one 60-minute entry
    /// at compValue 50 give 480 - 60 + 90 = 510.
    /// </summary>
    private static int GetCalcMinutesForUser(string startDate, string endDate, string userId, string schemaId, List<Ixnerix.DataAccessLayer.tblEvent> eventList)
    {
        DateTime start = DateTime.Parse(startDate);
        DateTime end = DateTime.Parse(endDate);
        if (string.IsNullOrEmpty(schemaId))
            schemaId = CurrentState.CurrentSchema.pkId;
        eventList = eventList.Where(e => e.dateStart >= start && e.dateStart <= end).ToList<Ixnerix.DataAccessLayer.tblEvent>();
        // Uses the same work-event test as GetMinutesForUser, so both totals are taken over the
        // same events.
        var localList = eventList.Where(e => ((e.FkSchemaRepeaterTemplateId == null && e.tblEventType.FkEventTypeClassificationId == 0) || e.tblEventType.FkEventTypeClassificationId == 5 || e.tblEventType.FkEventTypeClassificationId == 10)).ToList<Ixnerix.DataAccessLayer.tblEvent>();

        var minTotalForUser = localList.Sum(s => s.tblEventType.TimeUnit);
        // Raw OB minutes of the counted events, which are taken out of the total below before the
        // weighted amount is added back.
        var obMinTotalForUser = localList.Sum(o => o.OB.Sum(f => f.minutes));

        // Percent entries use decimal arithmetic. For example, 10 minutes at compValue 25 gives
        // 12.5.
        var min25PrcTotalForUser = localList.Sum(o => o.OB.Where(f => f.isPercent).Select(s => (Decimal)s.minutes + ((Decimal)s.minutes * s.compValue / 100)).Sum());
        // Non-percent entries are added at their raw minutes, matching what the subtraction above
        // removed.
        min25PrcTotalForUser += localList.Select(e => e.OB.Where(f => !f.isPercent).Sum(s => s.minutes)).Sum();

        // Like the plain minute count, absence minutes come from the whole date-filtered list.
        var absenceMinTotalForUser = eventList.Where(e => e.Absence == null ? false : e.Absence.isSet).Sum(e => e.Absence.minutes);
        var totalForUser = minTotalForUser - absenceMinTotalForUser;
        totalForUser -= obMinTotalForUser;
        // The cast to int truncates the weighted decimal toward zero before it is added, so 12.5
        // weighted minutes add 12.
        totalForUser += (int)min25PrcTotalForUser;
        if (totalForUser > 0)
            return totalForUser;
        return 0;
    }

    /// <summary>
    /// Builds per-user hour figures for a schema over the range start to start plus days. It counts
    /// only events whose Body is not the literal "rjob" and whose user has UserLevel above 99. An
    /// empty schemaId falls back to the current schema. Each user's row holds both plain and
    /// OB-weighted minutes, hours rounded to two decimals, display strings, and the user's daily
    /// work minutes.
    /// </summary>
    [WebMethod]
    public static object GetHoursForSchema(string startDate, int days, string schemaId)
    {
        GlobalFunctions.AjaxUserLoggedOutMessage("../");
        ScheduledUserTimes st = new ScheduledUserTimes();
        List<UsersTime> usersTimes = new List<UsersTime>();

        DateTime start = DateTime.Parse(startDate);
        DateTime end = start.AddDays(days);
        if (string.IsNullOrEmpty(schemaId))
            schemaId = CurrentState.CurrentSchema.pkId;
        // The fetch is padded one day on each side, and the per-user methods then narrow it to
        // startDate through end.
        List<Ixnerix.DataAccessLayer.tblEvent> eventList = Ixnerix.BusinessLogic.SchemaManager.Instance.GetEventFromDateIdAndSchema(start.AddDays(-1), end.AddDays(1), schemaId).Where(e => e.Body != "rjob" && e.tblUsers.UserLevel > 99).ToList<Ixnerix.DataAccessLayer.tblEvent>();
        List<string> users = eventList.Select(e => e.FkUserId).ToList();
        st.EndDate = end;
        st.StartDate = start;
        st.SchemaId = schemaId;
        foreach (string userId in users.Distinct())
        {
            List<Ixnerix.DataAccessLayer.tblEvent> currEventList = eventList.Where(e => e.FkUserId == userId).ToList<Ixnerix.DataAccessLayer.tblEvent>();
            // FirstOrDefault finds an event here because userId was taken from this same event
            // list.
            var user = currEventList.FirstOrDefault().tblUsers;
            // The end bound is passed as a date-only string and the start as the original text,
            // and both are parsed again inside the helper.
            var min = GetMinutesForUser(startDate, end.ToString("yyyy-MM-dd"), userId, schemaId, currEventList);
            var calcMin = GetCalcMinutesForUser(startDate, end.ToString("yyyy-MM-dd"), userId, schemaId, currEventList);
            decimal res = Math.Round(((decimal)min / 60), 2);
            decimal calcRes = Math.Round(((decimal)calcMin / 60), 2);
            int workMinutesPerDay = (int)user.workMinutesPerDay;
            
            // workHoursPerDay uses the same two-decimal minutes-to-hours conversion as the
            // worked-time fields.
            usersTimes.Add(new UsersTime()
            {
                userId = userId,
                workMinutesPerDay = workMinutesPerDay,
                workHoursPerDay = Math.Round(((decimal)workMinutesPerDay / 60), 2),
                minutes = min,
                calcMinutes = calcMin,
                hours = Math.Round(res, 2),
                strHours = GlobalFunctions.GetDisplayHoursAndMinutes(min),
                calcHours = Math.Round(calcRes, 2),
                strCalcHours = GlobalFunctions.GetDisplayHoursAndMinutes(calcMin)
            });

        }
        st.UsersTime = usersTimes;

        return st;
    }

    /// <summary>
    /// Same schema query as GetHoursForSchema without the UserLevel filter. Each row sets only
    /// userId and hours, so the other UsersTime fields keep their defaults.
    /// </summary>
    [WebMethod]
    public static object GetHoursForTaxiSchema(string startDate, int days, string schemaId)
    {
        GlobalFunctions.AjaxUserLoggedOutMessage("../");
        DateTime start = DateTime.Parse(startDate);
        DateTime end = start.AddDays(days);
        if (string.IsNullOrEmpty(schemaId))
            schemaId = CurrentState.CurrentSchema.pkId;
        List<Ixnerix.DataAccessLayer.tblEvent> eventList = Ixnerix.BusinessLogic.SchemaManager.Instance.GetEventFromDateIdAndSchema(start.AddDays(-1), end.AddDays(1), schemaId).Where(e => e.Body != "rjob").ToList<Ixnerix.DataAccessLayer.tblEvent>();
        List<string> users = eventList.Select(e => e.FkUserId).ToList();
        ScheduledUserTimes st = new ScheduledUserTimes();
        st.EndDate = end;
        st.StartDate = start;
        st.SchemaId = schemaId;
        List<UsersTime> usersTimes = new List<UsersTime>();
        foreach (string userId in users.Distinct())
        {
            List<Ixnerix.DataAccessLayer.tblEvent> currEventList = eventList.Where(e => e.FkUserId == userId).ToList<Ixnerix.DataAccessLayer.tblEvent>();
            // The boxed decimal from GetHoursForUser goes through ToString and decimal.Parse, both
            // in the current culture, to come back as a decimal.
            decimal res = decimal.Parse(GetHoursForUser(startDate, end.ToString("yyyy-MM-dd"), userId, schemaId, currEventList).ToString());
            usersTimes.Add(new UsersTime() { userId = userId, hours = Math.Round(res, 2) });
        }
        st.UsersTime = usersTimes;
        return st;
    }

    /// <summary>
    /// Same as GetHoursForTaxiSchema except that events are limited to users with UserLevel above
    /// 99.
    /// </summary>
    [WebMethod]
    public static object GetAckHoursForSchema(string startDate, int days, string schemaId)
    {
        GlobalFunctions.AjaxUserLoggedOutMessage("../");
        DateTime start = DateTime.Parse(startDate);
        DateTime end = start.AddDays(days);
        if (string.IsNullOrEmpty(schemaId))
            schemaId = CurrentState.CurrentSchema.pkId;
        List<Ixnerix.DataAccessLayer.tblEvent> eventList = Ixnerix.BusinessLogic.SchemaManager.Instance.GetEventFromDateIdAndSchema(start.AddDays(-1), end.AddDays(1), schemaId).Where(e => e.Body != "rjob" && e.tblUsers.UserLevel > 99).ToList<Ixnerix.DataAccessLayer.tblEvent>();
        List<string> users = eventList.Select(e => e.FkUserId).ToList();
        ScheduledUserTimes st = new ScheduledUserTimes();
        st.EndDate = end;
        st.StartDate = start;
        st.SchemaId = schemaId;
        List<UsersTime> usersTimes = new List<UsersTime>();
        foreach (string userId in users.Distinct())
        {
            List<Ixnerix.DataAccessLayer.tblEvent> currEventList = eventList.Where(e => e.FkUserId == userId).ToList<Ixnerix.DataAccessLayer.tblEvent>();
            decimal res = decimal.Parse(GetHoursForUser(startDate, end.ToString("yyyy-MM-dd"), userId, schemaId, currEventList).ToString());
            usersTimes.Add(new UsersTime() { userId = userId, hours = Math.Round(res, 2) });
        }
        st.UsersTime = usersTimes;
        return st;
    }

    /// <summary>
    /// Returns four hour strings per user: period, calendar month, events before now, and whole
    /// year. Events are loaded for the entire calendar year of startDate by company, not by schema,
    /// and are limited to non-"rjob" events by users above level 99 who are not in an internal
    /// employee group. schemaId is only copied into the result. Each total is work-event minutes
    /// minus the first absence record's minutes and stays "0:00" unless it is positive.
    /// </summary>
    [WebMethod]
    public static object GetAckHoursForSchema2(string startDate, int days, string schemaId)
    {
        if (string.IsNullOrEmpty(schemaId))
            schemaId = CurrentState.CurrentSchema.pkId;

        var CurrentDate = DateTime.Parse(startDate);

        // yearStart and yearEnd bound the fetch to January 1 through December 31 at midnight.
        var yearStart = new DateTime(CurrentDate.Year, 1, 1);
        var yearEnd = new DateTime(CurrentDate.Year, 12, 31);

        List<Ixnerix.DataAccessLayer.tblEvent> eventList = Ixnerix.BusinessLogic.SchemaManager.Instance.GetEventFromDateIdAndCompany(yearStart, yearEnd, IxbeDex.CurrentUser.CompanyId).Where(e => e.Body != "rjob" && e.tblUsers.UserLevel > 99).ToList<Ixnerix.DataAccessLayer.tblEvent>();

        List<Ixnerix.DataAccessLayer.tblUsers> users = new List<Ixnerix.DataAccessLayer.tblUsers>();
        
        foreach (string uId in eventList.Select(e => e.FkUserId).ToList().Distinct())
        {
            // Each distinct user is loaded separately so the employee-group check below can read
            // tblEmployeeGroup.
            Ixnerix.DataAccessLayer.tblUsers tmpUser = new Ixnerix.BusinessLogic.UserManger().RetriveUser(uId, true);
            users.Add(tmpUser);
        }

        // Users whose employee group is marked internal are removed before any totals are
        // computed.
        users = users.Where(e => !e.tblEmployeeGroup.isInternal).ToList();

        List<string> userList = users.Select(e => e.pkId).ToList();

        ScheduledUserAckTimes st = new ScheduledUserAckTimes();
        st.EndDate = CurrentDate.AddDays(days);
        st.StartDate = CurrentDate;
        st.SchemaId = schemaId;
        List<UsersAckTime> usersTimes = new List<UsersAckTime>();
        foreach (string userId in userList.Distinct())
        {
            try
            {
                var period = "0:00";
                var month = "0:00";
                var year = "0:00";
                var ackyear = "0:00";

                List<Ixnerix.DataAccessLayer.tblEvent> currEventList = eventList.Where(e => e.FkUserId == userId).ToList<Ixnerix.DataAccessLayer.tblEvent>();
                // Counts classifications 0, 5 and 10 as work. Unlike the plain minute count, this
                // test ignores the repeater template id.
                List<Ixnerix.DataAccessLayer.tblEvent> workTimeEvenList = currEventList.Where(e => e.tblEventType.FkEventTypeClassificationId == 0 || e.tblEventType.FkEventTypeClassificationId == 5 || e.tblEventType.FkEventTypeClassificationId == 10).ToList();
                // Absence events are the work events with at least one tblEventAbsence record.
                // Only the first record's timeInMinutes is subtracted.
                List<Ixnerix.DataAccessLayer.tblEvent> absenceEventList = workTimeEvenList.Where(e => e.tblEventAbsence != null && e.tblEventAbsence.Count > 0).ToList();

                if (currEventList != null && currEventList.Count > 0)
                {
                    // Month bounds run from the 1st to the last day at midnight. For February 2024
                    // that is the 1st to the 29th.
                    DateTime start = new DateTime(CurrentDate.Year, CurrentDate.Month, 1);
                    DateTime end = new DateTime(CurrentDate.Year, CurrentDate.Month, System.DateTime.DaysInMonth(CurrentDate.Year, CurrentDate.Month));

                    // The period includes both CurrentDate and CurrentDate plus days.
                    var minTotalForUser = workTimeEvenList.Where(e => e.dateStart >= CurrentDate && e.dateStart <= CurrentDate.AddDays(days)).ToList<Ixnerix.DataAccessLayer.tblEvent>().Sum(s => s.tblEventType.TimeUnit);
                    var absenceMinTotalForUser = absenceEventList.Where(e => e.dateStart >= CurrentDate && e.dateStart <= CurrentDate.AddDays(days)).Sum(s => s.tblEventAbsence.First().timeInMinutes);
                    var totalForUser = minTotalForUser - absenceMinTotalForUser;
                    if (totalForUser > 0)
                        period = GlobalFunctions.GetDisplayHoursAndMinutes(totalForUser);


                    minTotalForUser = workTimeEvenList.Where(e => e.dateStart >= start && e.dateStart <= end).ToList<Ixnerix.DataAccessLayer.tblEvent>().Sum(s => s.tblEventType.TimeUnit);
                    absenceMinTotalForUser = absenceEventList.Where(e => e.dateStart >= start && e.dateStart <= end).Sum(s => s.tblEventAbsence.First().timeInMinutes);
                    totalForUser = minTotalForUser - absenceMinTotalForUser;
                    if (totalForUser > 0)
                        month = GlobalFunctions.GetDisplayHoursAndMinutes(totalForUser);

                    // ackyear covers every work event loaded for the calendar year.
                    minTotalForUser = workTimeEvenList.Sum(s => s.tblEventType.TimeUnit);
                    absenceMinTotalForUser = absenceEventList.Sum(s => s.tblEventAbsence.First().timeInMinutes);
                    totalForUser = minTotalForUser - absenceMinTotalForUser;
                    if (totalForUser > 0)
                        ackyear = GlobalFunctions.GetDisplayHoursAndMinutes(totalForUser);

                    // year counts only events starting before the current server time. It
                    // subtracts only absences that are not year-work-hour accountable and that had
                    // an origin event.
                    minTotalForUser = workTimeEvenList.Where(e => e.dateStart < DateTime.Now).Sum(s => s.tblEventType.TimeUnit);
                    absenceMinTotalForUser = absenceEventList.Where(e => (e.dateStart < DateTime.Now) && !e.tblEventAbsence.FirstOrDefault().tblAbsence.isYearWorkHourAccountable && e.tblEventAbsence.FirstOrDefault().hadOriginEvent).Sum(s => s.tblEventAbsence.First().timeInMinutes);
                    totalForUser = minTotalForUser - absenceMinTotalForUser;
                    if (totalForUser > 0)
                        year = GlobalFunctions.GetDisplayHoursAndMinutes(totalForUser);
                }
                usersTimes.Add(new UsersAckTime() { userId = userId, period = period, month = month, year = year, ackyear = ackyear });
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        st.UsersTime = usersTimes;
        return st;
    }

    /// <summary>
    /// Computes one day's cost with RuleHelper.CalculateNewCost, which returns a cost list for each
    /// event. Those costs are summed per rule in a dictionary keyed by rule id plus "_1". The day's
    /// turnover and cost goal for the weekday are then added, and the result is left-joined onto
    /// ruleList.
    /// </summary>
    private static RuleHelper.DayCost xGetNewRuleCostForDay(DateTime start, List<Ixnerix.DataAccessLayer.tblEvent> eventList, List<Ixnerix.DataAccessLayer.tblRules> ruleList, List<Ixnerix.DataAccessLayer.tblWeekTurnoverSchema> turnOverList, List<Ixnerix.DataAccessLayer.tblUsers> allCompanyUsers, Ixnerix.BusinessLogic.UserManger um)
    {
        Dictionary<string, decimal> ruleCost = new Dictionary<string, decimal>();
        decimal eventCost = 0;
        RuleHelper.DayCost res = new RuleHelper.DayCost();
        res.Date = start;
        foreach (Ixnerix.DataAccessLayer.tblEvent currEvent in eventList)
        {
            Ixnerix.DataAccessLayer.tblEventType et = currEvent.tblEventType;
            // An event is costed when it has an event type and either has no absence record, has a
            // first absence that is not whole-event, or has a first absence whose name equals the
            // literal "Sjuk 80%".
            if (et != null && (currEvent.tblEventAbsence.Count == 0 || (currEvent.tblEventAbsence.Count > 0 && (!currEvent.tblEventAbsence.First().isWholeEvent || currEvent.tblEventAbsence.First().tblAbsence.absenceName == "Sjuk 80%"))))
            {
                // Events whose user is missing from the company list, or who has no extended
                // record, add no cost.
                Ixnerix.DataAccessLayer.tblUsers us = allCompanyUsers.Where(u => u.pkId == currEvent.FkUserId).FirstOrDefault();
                if (us != null)
                {
                    Ixnerix.DataAccessLayer.tblUsersExtended usEx = us.tblUsersExtended.FirstOrDefault();
                    if (usEx != null)
                    {
                        decimal ownValue = 0;
                        // The salary is looked up for the event's start date, with the user's
                        // stored hourSalery passed along.
                        decimal currSalary = um.GetSalaryFromDate(currEvent.dateStart, us.pkId, usEx.hourSalery, IxbeDex.CurrentUser.CompanyId);
                        List<RuleHelper.RuleCost> currList = RuleHelper.CalculateNewCost(currEvent, currSalary, ref ownValue, ruleList);
                        foreach (RuleHelper.RuleCost rc in currList)
                        {
                            // The "_1" suffix is stripped again at the first underscore in the
                            // join below. For example, "R7" is stored as "R7_1" and joined as
                            // "R7".
                            if (!ruleCost.ContainsKey(rc.PkId + "_1"))
                                ruleCost.Add(rc.PkId + "_1", rc.Cost);
                            else
                                ruleCost[rc.PkId + "_1"] = ruleCost[rc.PkId + "_1"] + rc.Cost;
                        }

                        // ownValue receives the event's own cost through the ref parameter, and
                        // the day total adds it.
                        eventCost += ownValue;
                    }
                }
            }
        }
        res.EventCoreCost = Math.Round(eventCost, 2);
        // Turnover for the weekday is summed across the week's rows, and a null sum becomes 0. The
        // goal percentage comes from the current schema and is rounded to two decimals.
        switch (start.DayOfWeek)
        {
            case DayOfWeek.Monday:
                res.TurnOver = turnOverList.Sum(t => t.turnoverMonday) ?? 0;
                res.PrefferedCostPrc = Math.Round(CurrentState.CurrentSchema.persCostGoalPrcMonday, 2);
                break;
            case DayOfWeek.Tuesday:
                res.TurnOver = turnOverList.Sum(t => t.turnoverTuesday) ?? 0;
                res.PrefferedCostPrc = Math.Round(CurrentState.CurrentSchema.persCostGoalPrcTuesday,2);
                break;
            case DayOfWeek.Wednesday:
                res.TurnOver = turnOverList.Sum(t => t.turnoverWednesday) ?? 0;
                res.PrefferedCostPrc = Math.Round(CurrentState.CurrentSchema.persCostGoalPrcWednesday,2);
                break;
            case DayOfWeek.Thursday:
                res.TurnOver = turnOverList.Sum(t => t.turnoverThursday) ?? 0;
                res.PrefferedCostPrc = Math.Round(CurrentState.CurrentSchema.persCostGoalPrcThursday,2);
                break;
            case DayOfWeek.Friday:
                res.TurnOver = turnOverList.Sum(t => t.turnoverFriday) ?? 0;
                res.PrefferedCostPrc = Math.Round(CurrentState.CurrentSchema.persCostGoalPrcFriday,2);
                break;
            case DayOfWeek.Saturday:
                res.TurnOver = turnOverList.Sum(t => t.turnoverSaturday) ?? 0;
                res.PrefferedCostPrc = Math.Round(CurrentState.CurrentSchema.persCostGoalPrcSaturday,2);
                break;
            case DayOfWeek.Sunday:
                res.TurnOver = turnOverList.Sum(t => t.turnoverSunday) ?? 0;
                res.PrefferedCostPrc = Math.Round(CurrentState.CurrentSchema.persCostGoalPrcSunday, 2);
                break;
        }
        // Left join: every rule appears at least once. A rule with no dictionary entry gets the
        // default KeyValuePair, whose Value is 0, so its cost is 0. Costs are rounded to two
        // decimals.
        List<RuleHelper.RuleCost> rcList = ruleList.GroupJoin(
                        ruleCost,
                        l => l.pkId,
                        r => r.Key.Substring(0, r.Key.IndexOf("_")),
                        (l, g) => new { l, g })
                        .SelectMany(a => a.g.DefaultIfEmpty(), (a, r) =>

                        new RuleHelper.RuleCost { PkId = a.l.pkId, Cost = Math.Round(r.Value,2), Name = a.l.Name }).ToList();
        // Fallback lists every rule at cost zero when the join yields no rows.
        if(rcList.Count == 0)
            rcList = ruleList.Select(l => new RuleHelper.RuleCost{PkId = l.pkId, Cost = 0, Name = l.Name}).ToList();
        res.RuleCosts = rcList;

        return res;
    }

    /// <summary>
    /// Computes the day's cost for the GetRuleCostForPeriod path. RuleHelper.CalculateCost writes
    /// each event's own cost into ownValue and its rule costs into the shared ruleCost dictionary
    /// through ref. The join below cuts each key at its first underscore, so every key written
    /// there must contain one.
    /// </summary>
    private static RuleHelper.DayCost GetRuleCostForDay(DateTime start, List<Ixnerix.DataAccessLayer.tblEvent> eventList, List<Ixnerix.DataAccessLayer.tblRules> ruleList, List<Ixnerix.DataAccessLayer.tblWeekTurnoverSchema> turnOverList, List<Ixnerix.DataAccessLayer.tblUsers> allCompanyUsers, Ixnerix.BusinessLogic.UserManger um)
    {
        Dictionary<string, decimal> ruleCost = new Dictionary<string, decimal>();
        decimal eventCost = 0;
        RuleHelper.DayCost res = new RuleHelper.DayCost();
        res.Date = start;
        foreach (Ixnerix.DataAccessLayer.tblEvent currEvent in eventList)
        {
            Ixnerix.DataAccessLayer.tblEventType et = currEvent.tblEventType;
            // Uses the same event test as the other day calculation: an event type must be
            // present, and any first absence must be partial or carry the literal name checked
            // here.
            if (et != null && (currEvent.tblEventAbsence.Count == 0 || (currEvent.tblEventAbsence.Count > 0 && (!currEvent.tblEventAbsence.First().isWholeEvent || currEvent.tblEventAbsence.First().tblAbsence.absenceName == "Sjuk 80%"))))
            {
                Ixnerix.DataAccessLayer.tblUsers us = allCompanyUsers.Where(u => u.pkId == currEvent.FkUserId).FirstOrDefault();
                if (us != null)
                {
                    Ixnerix.DataAccessLayer.tblUsersExtended usEx = us.tblUsersExtended.FirstOrDefault();
                    if (usEx != null)
                    {
                        decimal ownValue = 0;
                        decimal currSalary = um.GetSalaryFromDate(currEvent.dateStart, us.pkId, usEx.hourSalery, IxbeDex.CurrentUser.CompanyId);
                        // ruleList is also passed by ref, so the callee can change the list that
                        // the join below reads.
                        RuleHelper.CalculateCost(currEvent.dateStart, currEvent, currSalary, ref ownValue, ref ruleList, ref ruleCost);
                        eventCost += ownValue;
                    }
                }
            }
        }
        res.EventCoreCost = Math.Round(eventCost, 2);
        switch (start.DayOfWeek)
        {
            case DayOfWeek.Monday:
                res.TurnOver = turnOverList.Sum(t => t.turnoverMonday) ?? 0;
                res.PrefferedCostPrc = Math.Round(CurrentState.CurrentSchema.persCostGoalPrcMonday, 2);
                break;
            case DayOfWeek.Tuesday:
                res.TurnOver = turnOverList.Sum(t => t.turnoverTuesday) ?? 0;
                res.PrefferedCostPrc = Math.Round(CurrentState.CurrentSchema.persCostGoalPrcTuesday, 2);
                break;
            case DayOfWeek.Wednesday:
                res.TurnOver = turnOverList.Sum(t => t.turnoverWednesday) ?? 0;
                res.PrefferedCostPrc = Math.Round(CurrentState.CurrentSchema.persCostGoalPrcWednesday, 2);
                break;
            case DayOfWeek.Thursday:
                res.TurnOver = turnOverList.Sum(t => t.turnoverThursday) ?? 0;
                res.PrefferedCostPrc = Math.Round(CurrentState.CurrentSchema.persCostGoalPrcThursday, 2);
                break;
            case DayOfWeek.Friday:
                res.TurnOver = turnOverList.Sum(t => t.turnoverFriday) ?? 0;
                res.PrefferedCostPrc = Math.Round(CurrentState.CurrentSchema.persCostGoalPrcFriday, 2);
                break;
            case DayOfWeek.Saturday:
                res.TurnOver = turnOverList.Sum(t => t.turnoverSaturday) ?? 0;
                res.PrefferedCostPrc = Math.Round(CurrentState.CurrentSchema.persCostGoalPrcSaturday, 2);
                break;
            case DayOfWeek.Sunday:
                res.TurnOver = turnOverList.Sum(t => t.turnoverSunday) ?? 0;
                res.PrefferedCostPrc = Math.Round(CurrentState.CurrentSchema.persCostGoalPrcSunday, 2);
                break;
        }
        // Left join by rule id, as in xGetNewRuleCostForDay. Rules with no recorded cost come out
        // at 0.
        List<RuleHelper.RuleCost> rcList = ruleList.GroupJoin(
                        ruleCost,
                        l => l.pkId,
                        r => r.Key.Substring(0, r.Key.IndexOf("_")),
                        (l, g) => new { l, g })
                        .SelectMany(a => a.g.DefaultIfEmpty(), (a, r) =>

                        new RuleHelper.RuleCost { PkId = a.l.pkId, Cost = Math.Round(r.Value, 2), Name = a.l.Name }).ToList();
        if (rcList.Count == 0)
            rcList = ruleList.Select(l => new RuleHelper.RuleCost { PkId = l.pkId, Cost = 0, Name = l.Name }).ToList();
        res.RuleCosts = rcList;

        return res;
    }

    /// <summary>
    /// Result of GetHoursForSchema and the related methods. The totals are computed on each read
    /// from UsersTime, so UsersTime must be set before any total is read.
    /// </summary>
    public class ScheduledUserTimes
    {
        public string SchemaId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        /// <summary>
        /// Sums the per-user hours, each of which is already rounded to two decimals.
        /// </summary>
        public decimal TotalHoursForSchema
        {
            get
            {
                decimal res = 0;
                foreach(UsersTime ut in UsersTime)
                    res += ut.hours;
                return res;
            }
        }
        public string strTotalHoursForSchema
        {
            get
            {
                decimal res = 0;
                foreach (UsersTime ut in UsersTime)
                    res += ut.hours;
                // Summed hours are turned back into whole minutes for display. For example, 2.25 +
                // 1.67 = 3.92 hours gives 235.2, which rounds to 235 minutes.
                int tmp = (int)Math.Round(res * 60, 0);
                return GlobalFunctions.GetDisplayHoursAndMinutes(tmp);
            }
        }
        /// <summary>
        /// Same conversion as strTotalHoursForSchema, applied to the OB-weighted calcHours.
        /// </summary>
        public string strTotalCalcHoursForSchema
        {
            get
            {
                decimal res = 0;
                foreach (UsersTime ut in UsersTime)
                    res += ut.calcHours;
                int tmp = (int)Math.Round(res * 60, 0);
                return GlobalFunctions.GetDisplayHoursAndMinutes(tmp);
            }
        }
        public List<UsersTime> UsersTime { get; set; }
    }

    /// <summary>
    /// Result of GetAckHoursForSchema2. It keeps the period bounds and the schema id alongside the
    /// per-user strings.
    /// </summary>
    public class ScheduledUserAckTimes
    {
        public string SchemaId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public List<UsersAckTime> UsersTime { get; set; }
    }

    /// <summary>
    /// Holds one user's figures. GetHoursForSchema fills every field, while the taxi and ack
    /// methods set only userId and hours.
    /// </summary>
    public class UsersTime
    {
        public string userId { get; set; }
        public int workMinutesPerDay { get; set; }
        public decimal workHoursPerDay { get; set; }
        public decimal minutes { get; set; }
        public decimal calcMinutes { get; set; }
        public decimal hours {get;set;}
        public decimal calcHours { get; set; }
        public string strHours { get; set; }
        public string strCalcHours { get; set; }
    }

    /// <summary>
    /// Holds one user's display strings from GetAckHoursForSchema2. Each field is "0:00" when its
    /// total is not positive.
    /// </summary>
    public class UsersAckTime
    {
        public string userId { get; set; }
        public string period { get; set; }
        public string month { get; set; }
        public string year { get; set; }
        public string ackyear { get; set; }
    }
}
