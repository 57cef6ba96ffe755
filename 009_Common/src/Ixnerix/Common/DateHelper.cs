/*
 * Counts business days and measures in minutes how much time ranges overlap. CreateDateObjects
 * places time-of-day TimeSpan pairs on a fixed day as DateTime arrays. A range gives two elements,
 * or four when it runs past midnight. GetOverlapingMinutes then pairs every piece of one array
 * with every piece of the other and sums their overlaps through GetMinutes.
 * GetOverlappingDateTimes uses the same intersection test on plain DateTime ranges but returns the
 * bounds instead of minutes. The two GetTimeInMinutes methods measure one start-to-end span: one
 * wraps past midnight, and the other can return a negative count.
 */
using System;

namespace Ixnerix.Common
{
    public static class DateHelper
    {

        /// <summary>
        /// Calculate number of business days taking into account:
        ///  - weekends (Saturdays and Sundays)
        /// </summary>
        /// <param name="startD">First day in the time interval</param>
        /// <param name="endD">Last day in the time interval</param>
        /// <returns>Number of business days during the 'span'</returns>
        public static int GetBusinessDays(DateTime startD, DateTime endD)
        {
            // Both end dates are counted. The day gap times 5/7 estimates the weekdays, and the
            // day-of-week difference corrects for where the span starts and ends in the week;
            // integer division truncates. Example, Monday to Friday of one week: 1 + (4*5 -
            // (1-5)*2)/7 = 1 + 28/7 = 5.
            int calcBusinessDays =
                1 + ((endD - startD).Days * 5 -
                (((int)startD.DayOfWeek) - ((int)endD.DayOfWeek)) * 2) / 7;

            // The formula counts a Saturday end or a Sunday start as a business day, so each is
            // taken off. Monday to Saturday gives 1 + 35/7 = 6, then 5; Sunday to Friday gives 6,
            // then 5.
            if (endD.DayOfWeek == DayOfWeek.Saturday) calcBusinessDays--;
            if (startD.DayOfWeek == DayOfWeek.Sunday) calcBusinessDays--;

            return calcBusinessDays;
        }

        /// <summary>
        /// By default, a range whose stop is at or before its start spills into the next day, as
        /// CreateDateObjects describes.
        /// </summary>
        public static decimal GetOverLapingTimeSpanInMinutes(TimeSpan startOne, TimeSpan stopOne, TimeSpan startTwo, TimeSpan stopTwo)
        {
            return GetOverLapingTimeSpanInMinutes(startOne, stopOne, startTwo, stopTwo, false);
        }

        /// <summary>
        /// keepDatesOnSameDay decides where the after-midnight piece of a wrapping range lands: on
        /// the next day (false) or back on the start day (true). That choice decides whether the
        /// piece can overlap the other range's early-morning hours.
        /// </summary>
        public static decimal GetOverLapingTimeSpanInMinutes(TimeSpan startOne, TimeSpan stopOne, TimeSpan startTwo, TimeSpan stopTwo, bool keepDatesOnSameDay)
        {
            var date1 = CreateDateObjects(startOne, stopOne, keepDatesOnSameDay);
            var date2 = CreateDateObjects(startTwo, stopTwo, keepDatesOnSameDay);

            return GetOverlapingMinutes(date1, date2);
        }

        public static decimal GetOverLapingTimeSpanInMinutes(TimeSpan startOne, TimeSpan stopOne, DateTime[] date2)
        {
            return GetOverLapingTimeSpanInMinutes(startOne, stopOne, date2, false);
        }

        /// <summary>
        /// date2 is used as given, so it must already be a 2- or 4-element array shaped like the
        /// ones CreateDateObjects returns.
        /// </summary>
        public static decimal GetOverLapingTimeSpanInMinutes(TimeSpan startOne, TimeSpan stopOne, DateTime[] date2, bool keepDatesOnSameDay)
        {
            var date1 = CreateDateObjects(startOne, stopOne, keepDatesOnSameDay);

            return GetOverlapingMinutes(date1, date2);
        }

        /// <summary>
        /// A 4-element array holds the two pieces of one wrapping range. For arrays built by
        /// CreateDateObjects the pieces of one range never overlap each other, so summing every
        /// cross pair counts no minute twice. Any other length on either side gives 0.
        /// </summary>
        public static decimal GetOverlapingMinutes(DateTime[] date1, DateTime[] date2)
        {
            if (date1.Length == 2 && date2.Length == 2)
                return GetMinutes(new DateTime[] { date1[0], date1[1] }, new DateTime[] { date2[0], date2[1] });
            else if (date1.Length == 2 && date2.Length == 4)
                return GetMinutes(new DateTime[] { date1[0], date1[1] }, new DateTime[] { date2[0], date2[1] }) +
                    GetMinutes(new DateTime[] { date1[0], date1[1] }, new DateTime[] { date2[2], date2[3] });

            else if (date1.Length == 4 && date2.Length == 2)
                return GetMinutes(new DateTime[] { date1[0], date1[1] }, new DateTime[] { date2[0], date2[1] }) +
                    GetMinutes(new DateTime[] { date1[2], date1[3] }, new DateTime[] { date2[0], date2[1] });

            else if (date1.Length == 4 && date2.Length == 4)
                return GetMinutes(new DateTime[] { date1[0], date1[1] }, new DateTime[] { date2[0], date2[1] }) +
                    GetMinutes(new DateTime[] { date1[2], date1[3] }, new DateTime[] { date2[2], date2[3] }) +
                    GetMinutes(new DateTime[] { date1[0], date1[1] }, new DateTime[] { date2[2], date2[3] }) +
                    GetMinutes(new DateTime[] { date1[2], date1[3] }, new DateTime[] { date2[0], date2[1] });
            else
                return 0;
        }

        /// <summary>
        /// Returns {later start, earlier end} of the two ranges. It returns null when the rule
        /// starts at or after the event's end, or when the event starts after the rule has ended.
        /// An event starting exactly at the rule's end gets a zero-length pair.
        /// </summary>
        public static DateTime[] GetOverlappingDateTimes(DateTime eventStartDate, DateTime eventEndDate, DateTime ruleStartDate, DateTime ruleEndDate)
        {
            var array = new DateTime[2];
            var start = new DateTime(2008, 1, 1, 0, 0, 0);
            var end = new DateTime(2008, 1, 1, 0, 0, 0);

            if (ruleStartDate < eventEndDate)//Does event start before the rule ends
            {
                if (eventStartDate > ruleStartDate && eventStartDate > ruleEndDate)
                    return null;

                if (eventStartDate > ruleStartDate)
                    start = eventStartDate;
                else
                    start = ruleStartDate;

                if (eventEndDate < ruleEndDate)
                    end = eventEndDate;
                else
                    end = ruleEndDate;

                array[0] = start;
                array[1] = end;
                return array;

            }
            return null;
        }

        /// <summary>
        /// Applies the same test as GetOverlappingDateTimes but returns minutes: 0 when the ranges
        /// don't meet, otherwise the span between the later start and the earlier end.
        /// </summary>
        private static decimal GetMinutes(DateTime[] eventDate, DateTime[] ruleDate)
        {
            decimal minutes = 0;


            var start = new DateTime(2008, 1, 1, 0, 0, 0);
            var end = new DateTime(2008, 1, 1, 0, 0, 0);

            if (ruleDate[0] < eventDate[1])//Does event start before the rule ends
            {
                if (eventDate[0] > ruleDate[0] && eventDate[0] > ruleDate[1])
                    return 0;

                if (eventDate[0] > ruleDate[0])
                    start = eventDate[0];
                else
                    start = ruleDate[0];

                if (eventDate[1] < ruleDate[1])
                    end = eventDate[1];
                else
                    end = ruleDate[1];



                // The difference is taken whichever way round, so the result is never negative.
                // Example: event 08:00–12:00 and rule 09:00–09:30 give start 09:00 and end 09:30,
                // so 30 minutes.
                if (end > start)
                    minutes = Convert.ToDecimal((end - start).TotalMinutes);
                else
                    minutes = Convert.ToDecimal((start - end).TotalMinutes);
                return minutes;
            }
            return minutes;
        }

        public static DateTime[] CreateDateObjects(TimeSpan tsStart, TimeSpan tsStop, DateTime startDate)
        {
            return CreateDateObjects(tsStart, tsStop, startDate, false);
        }

        /// <summary>
        /// Builds each DateTime by parsing the date text joined to the TimeSpan's hh:mm:ss text. A
        /// stop of 00:00 means the midnight that ends the day. A stop at or before the start splits
        /// the range into two pieces. Any other stop gives one piece on the same day.
        /// </summary>
        public static DateTime[] CreateDateObjects(TimeSpan tsStart, TimeSpan tsStop, DateTime startDate, bool keepDatesOnSameDay)
        {
            var addDaysAmount = 1;
            if (keepDatesOnSameDay)
                addDaysAmount = 0;

            DateTime[] tempArray = new DateTime[2];
            tempArray[0] = DateTime.Parse(startDate.ToString("yyyy-MM-dd ") + tsStart.ToString());
            if (tsStop.TotalMinutes == 0)
            {
                tempArray[1] = DateTime.Parse(startDate.ToString("yyyy-MM-dd ") + tsStop.ToString());
                tempArray[1] = tempArray[1].AddDays(1);
            }
            else if (TimeSpan.Compare(tsStop, tsStart) < 1)
            {
                // Example 22:00–02:00 on 2001-01-01: by default {01-01 22:00, 01-02 00:00, 01-02
                // 00:00, 01-02 02:00}; with keepDatesOnSameDay the second piece becomes 01-01
                // 00:00 to 01-01 02:00. Equal nonzero times such as 08:00–08:00 give 16 + 8 = 24
                // hours.
                tempArray = new DateTime[4];
                tempArray[0] = DateTime.Parse(startDate.ToString("yyyy-MM-dd ") + tsStart.ToString());
                tempArray[1] = DateTime.Parse(startDate.AddDays(1).ToString("yyyy-MM-dd ") + "00:00:00");
                tempArray[2] = DateTime.Parse(startDate.AddDays(addDaysAmount).ToString("yyyy-MM-dd ") + "00:00:00");
                tempArray[3] = DateTime.Parse(startDate.AddDays(addDaysAmount).ToString("yyyy-MM-dd ") + tsStop.ToString());
            }
            else
            {
                tempArray[1] = DateTime.Parse(startDate.ToString("yyyy-MM-dd ") + tsStop.ToString());
            }

            return tempArray;
        }

        public static DateTime[] CreateDateObjects(TimeSpan tsStart, TimeSpan tsStop)
        {
            return CreateDateObjects(tsStart, tsStop, false);
        }

        public static DateTime[] CreateDateObjects(TimeSpan tsStart, TimeSpan tsStop, bool keepDatesOnSameDay)
        {
            // Puts the times on 2001-01-01; only their positions relative to each other matter to
            // the overlap sums.
            return CreateDateObjects(tsStart, tsStop, new DateTime(2001, 1, 1), keepDatesOnSameDay);
        }

        /// <summary>
        /// Calculates the minutes between two timespans.
        /// This can be used to calculate the minutes between two timespans.
        /// 
        /// Example: GetTimeInMinutesFromTimeSpan(20:00, 02:00) will result 360 minutes
        /// Example: GetTimeInMinutesFromTimeSpan(10:00, 12:00) will result 120 minutes
        /// </summary>
        /// <param name="start">start time</param>
        /// <param name="end">end time</param>
        /// <returns></returns>
        public static int GetTimeInMinutesFromTimeSpan(TimeSpan start, TimeSpan end)
        {
            try
            {
            // An end at or before the start counts as crossing midnight, so 20:00 to 02:00 yields
            // 360 minutes.
            if (end <= start)
            {
                // Only the Hours, Minutes and Seconds parts are used, so any day part of the
                // TimeSpan is dropped. Equal start and end give a full 1440 minutes.
                var startDate = new DateTime(2001, 1, 1, start.Hours, start.Minutes, start.Seconds);
                var endDate = new DateTime(2001, 1, 2, end.Hours, end.Minutes, end.Seconds);
                var tempDate = endDate.Subtract(startDate);
                double d = tempDate.TotalMinutes;
                // Int32.Parse accepts only whole-minute text. A difference with leftover seconds
                // fails to parse, and the method falls through to return 0; the same applies in
                // the other branch and in the staff-timer method.
                return Int32.Parse(d.ToString());
            }
            else
            {
                var tempDate = end.Subtract(start);
                double d = tempDate.TotalMinutes;
                return Int32.Parse(d.ToString());
            }
            }
            catch{}
            return 0;

            
        }

        /// <summary>
        /// Calculates the minutes between two timespans.
        /// This can be used to calculate the minutes between two timespans.
        /// 
        /// Example: GetTimeInMinutesFromTimeSpanForStaffTimer(20:00, 02:00) will result -1080 minutes
        /// Example: GetTimeInMinutesFromTimeSpanForStaffTimer(10:00, 12:00) will result 120 minutes
        /// </summary>
        /// <param name="start">start time</param>
        /// <param name="end">end time</param>
        /// <returns></returns>
        public static int GetTimeInMinutesFromTimeSpanForStaffTimer(TimeSpan start, TimeSpan end)
        {
            try
            {
                // There is no midnight wrap here, so an end before the start gives a negative
                // count.
                var tempDate = end.Subtract(start);

                double d = tempDate.TotalMinutes;
                return Int32.Parse(d.ToString());
            }
            catch { }
            return 0;
        }
    }
}
