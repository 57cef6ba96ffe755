/*
 * Extension methods that format dates and times with the Swedish culture, whatever culture the
 * current thread uses.
 */
using System;
using System.Web;
using System.Globalization;

static class DateTimeExtensions
{
    public static string GetDateAndTime(this DateTime dateTime)
    {
        return String.Format(new CultureInfo("sv-SE"), "{0}", dateTime);
    }

    public static string GetDate(this DateTime dateTime)
    {
        return String.Format(new CultureInfo("sv-SE"), "{0:d}", dateTime);
    }

    public static string GetTimeWithoutSeconds(this DateTime dateTime)
    {
        return String.Format(new CultureInfo("sv-SE"), "{0:HH:mm}", dateTime);
    }

    /// <summary>
    /// Uses only the Hours and Minutes components, so whole days are dropped: 1 day, 2 hours and 5
    /// minutes gives "02:05".
    /// </summary>
    public static string GetTimeWithoutSeconds(this TimeSpan timeSpan)
    {
        return String.Format(new CultureInfo("sv-SE"), "{0,2:00}:{1,2:00}", timeSpan.Hours, timeSpan.Minutes);
    }

}
