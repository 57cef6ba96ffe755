/*
 * Computes Sweden's public holidays for a year as a dictionary from holiday name to date.
 * GetHolidays is the entry point: it keeps each year's result in a static, lock-guarded cache and
 * fills missing years through Get. Get derives the movable days from Easter and from Saturday
 * searches for midsummer and All Saints. GetTest builds a longer list with eves and surrounding
 * days and is reached through the instance method UnitTest.
 */
using System;
using System.Collections.Generic;

public class SwedishHolidays
{
    /// <summary>
    /// Maps a year to its holiday table. It is created on the first GetHolidays call and is only
    /// read or added to under cacheLock.
    /// </summary>
    private static Dictionary<int, Dictionary<string, DateTime>> yearsCached;

    private static readonly object cacheLock = new object();

    /// <summary>
    /// Builds the extended list for the year and discards it; nothing is cached or returned.
    /// </summary>
    public void UnitTest(int year)
    {
        GetTest(year);
    }

    /// <summary>
    /// Returns all swedish holidays
    /// </summary>
    /// <param name="year"></param>
    /// <returns></returns>
    public static Dictionary<string, DateTime> GetHolidays(int year)
    {
        // The check-then-add sequence runs under a lock, so a year is computed and added only once
        // even when several threads ask for it together.
        lock (cacheLock)
        {
            if (yearsCached != null)
            {
                // The cached dictionary itself is returned, so a caller that changes it changes
                // what later callers see for that year.
                if (yearsCached.ContainsKey(year))
                    return yearsCached[year];
                else
                {
                    var d = Get(year);
                    yearsCached.Add(year, d);
                    return d;
                }
            }
            else
            {
                yearsCached = new Dictionary<int, Dictionary<string, DateTime>>();
                var d = Get(year);
                yearsCached.Add(year, d);
                return d;
            }
        }
    }

    /// <summary>
    /// Computus, calculates the date of easter sunday
    /// </summary>
    /// <param name="y">The year to calculate easter on</param>
    /// <returns></returns>
    private static DateTime Easter(int y)
    {

        // Integer arithmetic throughout; p ends as the month (3 or 4) and mo + 1 as the day.
        // Worked for 2024: a=10, b=20, c=24, d=5, e=0, f=1, g=6, h=4, i=6, k=0, l=5, m=0, so
        // h+l+114 = 123 gives mo=30 and p=3, which is 31 March.
        int a = y % 19;
        int b = y / 100;
        int c = y % 100;
        int d = b / 4;
        int e = b % 4;
        int f = (b + 8) / 25;
        int g = (b - f + 1) / 3;
        int h = (19 * a + b - d - g + 15) % 30;
        int i = c / 4;
        int k = c % 4;
        int l = (32 + 2 * e + 2 * i - h - k) % 7;
        int m = (a + 11 * h + 22 * l) / 451;
        int mo = (h + l - 7 * m + 114) % 31;
        int p = (h + l - 7 * m + 114) / 31;
        int day = mo + 1;
        return new DateTime(y, p, day);
    }

    /// <summary>
    /// Calculate the holidays for a year
    /// </summary>
    /// <param name="year"></param>
    /// <returns></returns>
    private static Dictionary<string, DateTime> Get(int year)
    {
        Dictionary<string, DateTime> list = new Dictionary<string, DateTime>();
        DateTime easter = Easter(year);

        // Easter is a Sunday, so the backward search stops at i = 2, and Långfredag is always
        // Easter minus 2 days.
        DateTime lFriday = easter;
        for (int i = 0; i < 7; i++)
        {
            lFriday = easter.AddDays(-i);
            if (lFriday.DayOfWeek == DayOfWeek.Friday)
                break;
        }

        // The day is added before the test, so the result is the first Saturday from 20 to 26
        // June; in 2024 that is 22 June.
        DateTime midsummer = new DateTime(year, 6, 19);
        for (int i = 0; i < 7; i++)
        {
            midsummer = midsummer.AddDays(1);
            if (midsummer.DayOfWeek == DayOfWeek.Saturday)
                break;
        }

        // Checks 1 to 6 November for a Saturday. If none is one, 31 October must be the Saturday
        // of that seven-day window, hence the fallback after the loop. In 2024, 1 November is a
        // Friday, giving 2 November.
        DateTime allSaintsDay = new DateTime(year, 11, 1);
        var b = false;
        for (int i = 0; i < 6; i++)
        {
            if (allSaintsDay.DayOfWeek == DayOfWeek.Saturday)
            {
                b = true;
                break;
            }
            allSaintsDay = allSaintsDay.AddDays(1);
        }
        if (!b)
            allSaintsDay = new DateTime(year, 10, 31);

        // Each name is added once, so Add never meets a duplicate key. Dates can still coincide:
        // Easter on 23 March puts Kristi himmelsfärdsdag on 1 May, the same day as Första maj.
        list.Add("Nyårsdagen", new DateTime(year, 1, 1));
        list.Add("Trettondedag jul", new DateTime(year, 1, 6));
        list.Add("Långfredag", lFriday);
        list.Add("Påskdagen", easter);
        list.Add("Annandag påsk", easter.AddDays(1));
        list.Add("Första maj", new DateTime(year, 5, 1));
        // Kristi himmelsfärdsdag is the Thursday 39 days after Easter, and Pingstdagen the Sunday
        // 49 days after.
        list.Add("Kristi himmelsfärdsdag", easter.AddDays(39));
        list.Add("Pingstdagen", easter.AddDays(49));
        list.Add("Sveriges nationaldag", new DateTime(year, 6, 6));
        list.Add("Midsommardagen", midsummer);
        list.Add("Alla helgons dag", allSaintsDay);
        list.Add("Juldagen", new DateTime(year, 12, 25));
        list.Add("Annandag jul", new DateTime(year, 12, 26));

        return list;
    }

    /// <summary>
    /// Calculate the holidays for a year and include unnamed holidays
    /// </summary>
    /// <param name="year"></param>
    /// <returns></returns>
    private static Dictionary<string, DateTime> GetTest(int year)
    {
        // Uses the same date rules as Get, with nearby days as offsets. Skärtorsdagen is
        // Långfredag minus 1, Midsommarafton is midsummer minus 1, and the Pentecost days run from
        // Easter plus 47 to plus 51.
        Dictionary<string, DateTime> list = new Dictionary<string, DateTime>();
        DateTime easter = Easter(year);

        DateTime lFriday = easter;
        for (int i = 0; i < 7; i++)
        {
            lFriday = easter.AddDays(-i);
            if (lFriday.DayOfWeek == DayOfWeek.Friday)
                break;
        }

        DateTime midsummer = new DateTime(year, 6, 19);
        for (int i = 0; i < 7; i++)
        {
            midsummer = midsummer.AddDays(1);
            if (midsummer.DayOfWeek == DayOfWeek.Saturday)
                break;
        }

        DateTime allSaintsDay = new DateTime(year, 11, 1);
        var b = false;
        for (int i = 0; i < 6; i++)
        {
            if (allSaintsDay.DayOfWeek == DayOfWeek.Saturday)
            {
                b = true;
                break;
            }
            allSaintsDay = allSaintsDay.AddDays(1);
        }
        if (!b)
            allSaintsDay = new DateTime(year, 10, 31);

        list.Add("Nyårsdagen", new DateTime(year, 1, 1));
        list.Add("Dagen efter nyårsdagen", new DateTime(year, 1, 2));
        list.Add("Trettondedag afton", new DateTime(year, 1, 5));
        list.Add("Trettondedag jul", new DateTime(year, 1, 6));
        list.Add("Dagen efter trettondedag jul", new DateTime(year, 1, 7));
        list.Add("Skärtorsdagen", lFriday.AddDays(-1));
        list.Add("Långfredag", lFriday);
        list.Add("Påskdagen", easter);
        list.Add("Annandag påsk", easter.AddDays(1));
        list.Add("Dagen efter annandag påsk", easter.AddDays(2));
        list.Add("Dagen före valborgsmässoafton", new DateTime(year, 4, 29));
        list.Add("Valborgsmässoafton", new DateTime(year, 4, 30));
        list.Add("Första maj", new DateTime(year, 5, 1));
        list.Add("Dagen efter första maj", new DateTime(year, 5, 2));
        list.Add("Dagen före kristi himmelsfärdsdag", easter.AddDays(38));
        list.Add("Kristi himmelsfärdsdag", easter.AddDays(39));
        list.Add("Dagen efter kristi himmelsfärdsdag", easter.AddDays(40));
        list.Add("Dagen före pingstafton", easter.AddDays(47));
        list.Add("Pingstafton", easter.AddDays(48));
        list.Add("Pingstdagen", easter.AddDays(49));
        list.Add("Annandag pingst", easter.AddDays(50));
        list.Add("Dagen efter annandag pingst", easter.AddDays(51));
        list.Add("Dagen före sveriges nationaldag", new DateTime(year, 6, 5));
        list.Add("Sveriges nationaldag", new DateTime(year, 6, 6));
        list.Add("Dagen efter sveriges nationaldag", new DateTime(year, 6, 7));
        list.Add("Dagen före midsommarafton", midsummer.AddDays(-2));
        list.Add("Midsommarafton", midsummer.AddDays(-1));
        list.Add("Midsommardagen", midsummer);
        list.Add("Söndag efter midsommardagen", midsummer.AddDays(1));
        list.Add("Måndag efter midsommardagen", midsummer.AddDays(2));
        list.Add("Dagen för alla helgons dag", allSaintsDay.AddDays(-1));
        list.Add("Alla helgons dag", allSaintsDay);
        list.Add("Söndag efter alla helgons dag", allSaintsDay.AddDays(1));
        list.Add("Måndag efter alla helgons dag", allSaintsDay.AddDays(2));
        list.Add("Dagen före julafton", new DateTime(year, 12, 23));
        list.Add("Julafton", new DateTime(year, 12, 24));
        list.Add("Juldagen", new DateTime(year, 12, 25));
        list.Add("Annandag jul", new DateTime(year, 12, 26));
        list.Add("Dagen efter annandag jul", new DateTime(year, 12, 27));
        list.Add("Dagen före nyårsafton", new DateTime(year, 12, 30));
        list.Add("Nyårsafton", new DateTime(year, 12, 31));

        return list;
    }



}
