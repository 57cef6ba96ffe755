/*
 * Overlap-minute and date-array helpers that pass their arguments to the library DateHelper and
 * return its result. The overloads without keepDatesOnSameDay fill it in differently: the TimeSpan
 * overlap overloads supply false here, while CreateDateObjects leaves the shorter overloads'
 * defaults to the library.
 */
using System;
using System.Web;
using Ixnerix.Common;

/// <summary>
/// Thin wrapper over Ixnerix.Common.DateHelper so pages can call these helpers without the
/// namespace; every member forwards unchanged.
/// </summary>
public class DateHelper
{

    public static decimal GetOverLapingTimeSpanInMinutes(
      TimeSpan startOne, TimeSpan stopOne, TimeSpan startTwo, TimeSpan stopTwo)
    {
        // Supplies false for keepDatesOnSameDay and goes through the five-argument overload below,
        // so both paths end in the same library call.
        return GetOverLapingTimeSpanInMinutes(startOne, stopOne, startTwo, stopTwo, false);
    }

    public static decimal GetOverLapingTimeSpanInMinutes(
      TimeSpan startOne, TimeSpan stopOne, TimeSpan startTwo, TimeSpan stopTwo, bool keepDatesOnSameDay)
    {
        return Ixnerix.Common.DateHelper.GetOverLapingTimeSpanInMinutes(startOne, stopOne, startTwo, stopTwo, keepDatesOnSameDay);
    }
    public static decimal GetOverLapingTimeSpanInMinutes(
      TimeSpan startOne, TimeSpan stopOne, DateTime[] datesTwo, bool keepDatesOnSameDay)
    {
        return Ixnerix.Common.DateHelper.GetOverLapingTimeSpanInMinutes(startOne, stopOne, datesTwo, keepDatesOnSameDay);
    }

    public static decimal GetOverLapingTimeSpanInMinutes(
      TimeSpan startOne, TimeSpan stopOne, DateTime[] datesTwo)
    {
        // Supplies false for keepDatesOnSameDay and routes through the array overload above,
        // keeping one library call for both forms.
        return GetOverLapingTimeSpanInMinutes(startOne, stopOne, datesTwo, false);
    }

    public static decimal GetOverlapingMinutes(DateTime[] datesOne, DateTime[] datesTwo)
    {
        return Ixnerix.Common.DateHelper.GetOverlapingMinutes(datesOne, datesTwo);
    }

    

    public static DateTime[] CreateDateObjects(TimeSpan tsStart, TimeSpan tsStop, DateTime startDate)
    {
        return Ixnerix.Common.DateHelper.CreateDateObjects(tsStart, tsStop, startDate);

    }
    public static DateTime[] CreateDateObjects(TimeSpan tsStart, TimeSpan tsStop, DateTime startDate, bool keepDatesOnSameDay)
    {
        return Ixnerix.Common.DateHelper.CreateDateObjects(tsStart, tsStop, startDate, keepDatesOnSameDay);
    }

    /// <summary>
    /// Calls the library's own two-argument overload instead of supplying a start date or flag
    /// here, so whatever defaults apply come from the library.
    /// </summary>
    public static DateTime[] CreateDateObjects(TimeSpan tsStart, TimeSpan tsStop)
    {
        return Ixnerix.Common.DateHelper.CreateDateObjects(tsStart, tsStop);
    }

    public static int GetTimeInMinutesFromTimeSpan(TimeSpan start, TimeSpan end)
    {
        return Ixnerix.Common.DateHelper.GetTimeInMinutesFromTimeSpan(start, end);
    }
}
