/*
 * Shared helpers for an ASP.NET web app. They read one value from the staff timer cookie, check
 * authentication on the current request, convert minute counts to and from hour strings, parse
 * dates and find Mondays and week numbers, and turn a stored exception into a user message.
 * SetExceptionErrorMessage and AppendExceptionErrorMessage call ParseException, which reads the
 * exception left in HttpContext.Items earlier in the same request. They then pass the result to
 * SetUserMsg or AppendUserMsg, which carry it to the next page in the "msg" and "msgType" cookies.
 * Every method that touches HttpContext.Current needs a live request.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ixnerix.BusinessLogic;
using Ixnerix.Common;
using Ixnerix.DataAccessLayer;
using System.Web;
using DDay.iCal;
using DDay.iCal.Serialization.iCalendar;

public class GlobalFunctions
{
    public GlobalFunctions()
    {
    }

    /// <summary>
    /// Returns the value part of the first '&amp;'-separated pair in the staff timer cookie whose
    /// text contains container anywhere, in either key or value. With cookie "a=1&amp;b=2" and
    /// container "b", the pair "b=2" is found and "2" is returned. With no cookie, no match or an
    /// empty pair the result is an empty string.
    /// </summary>
    public string GetSpecificValueFromStaffTimerCookie(string container)
    {
        var cookie = HttpContext.Current.Request.Cookies.Get(Ixnerix.Common.Constants.IXNERIX_STAFFTIMER_COOKIE_NAME);

        // Starts as a single empty entry so that Array.Find below still has something to search
        // when the cookie is absent.
        string[] arrCookieKeyValies = new string[1] { "" };
        string vals;
        // Check whether the so-called cookie variables file exists.
        if (cookie != null)
        {
            // Get the cookie value, which is a list of key-value pairs (cookie variables) with the following format: cVar1=Value1&cVar2=Value2&...&cVarN=ValueN.
            vals = cookie.Value;
            // Split the key-value pairs to get an array of key-value pair strings.
            arrCookieKeyValies = vals.Split('&');
        }

        // Search for the specific key-value pair.
        string specificValue = "";
        string specificKeyValueStr = Array.Find<string>(arrCookieKeyValies, s => s.Contains(container));
        if (!string.IsNullOrWhiteSpace(specificKeyValueStr))
        {
            // Get the value.
            int index = specificKeyValueStr.IndexOf("=", StringComparison.Ordinal) + 1;
            specificValue = specificKeyValueStr.Remove(0, index);
        }

        return specificValue;
    }

    /// <summary>
    /// When a request exists and is not authenticated, writes a script that shows an alert and
    /// sends the browser to path, then ends the response so nothing more is written. Authenticated
    /// or context-less calls do nothing.
    /// </summary>
    public static void AjaxUserLoggedOutMessage(string path)
    {
        var context = HttpContext.Current;
        if (context != null)
        {
            if (!context.Request.IsAuthenticated)
            {
                context.Response.Write("<script>alert('Du har varit inaktiv i mer än 20 minuter och därför blivit utloggad.');window.location.href='" + path + "'</script>");
                context.Response.End();
            }
        }

    }
	public void CheckAjaxIsAuthenticated()
	{
	    var context = HttpContext.Current;
        if (context != null)
        {
            if (!context.Request.IsAuthenticated)
            {
                // Keeps the unauthenticated response out of caches.
                context.Response.Cache.SetNoStore();
                // Needs the current handler to be a Page; any other handler makes this cast throw.
                var page = (System.Web.UI.Page)context.Handler;
                page.ClientScript.RegisterStartupScript(page.GetType(), "CheckAjaxIsAuthenticated", "alert('åååå nej')");
            }
        }
            
	}

    /// <summary>
    /// False when there is no HttpContext or the request is not authenticated.
    /// </summary>
    public static bool AjaxCheckIsAutheniticated()
    {
        var context = HttpContext.Current;
        var auth = false;
        if (context != null)
        {
            if (context.Request.IsAuthenticated)
            {
                auth = true;
            }
            
        }

        return auth;
    }

    /// <summary>
    /// Milliseconds from the Unix epoch to the current UTC time shifted by addMonths; text that
    /// does not parse counts as 0 months through StringToInt.
    /// </summary>
    public static long MilliTimeStamp(string addMonths)
    {
        DateTime zeroDate = new DateTime(1970, 1, 1);
        DateTime now = DateTime.UtcNow.AddMonths(StringToInt(addMonths));
        TimeSpan t = new TimeSpan(now.Ticks - zeroDate.Ticks);
        return Convert.ToInt64(t.TotalMilliseconds);
    }

    /// <summary>
    /// Same as the one-argument form, with the month shift applied before the day shift: ("1",
    /// "-2") means one month ahead, then two days back.
    /// </summary>
    public static long MilliTimeStamp(string addMonths, string addDays)
    {
        DateTime zeroDate = new DateTime(1970, 1, 1);
        DateTime now = DateTime.UtcNow.AddMonths(StringToInt(addMonths)).AddDays(StringToInt(addDays));
        TimeSpan t = new TimeSpan(now.Ticks - zeroDate.Ticks);
        return Convert.ToInt64(t.TotalMilliseconds);
    }

    /// <summary>
    /// Function for checking if select value should be selected
    /// </summary>
    /// <returns>string</returns> 
    public string CheckSelectedStatus(object selectval, int currval)
    {
        // Compares the string forms, so an object 3 or "3" both match currval 3; selectval must
        // not be null.
        if (selectval.ToString() == currval.ToString())
        {
            return "selected=selected";
        }
        else
        {
            return "";
        }
    }

    /// <summary>
    /// Converterar hela och halva timmar till minuter
    /// </summary>
    /// <param name="val"></param>
    /// <returns></returns>
    public static int StringToMinutes(string val)
    {
        // Text after the first dot is read as whole minutes, not a fraction: "8.30" gives 8*60+30
        // = 510, while "8.5" gives 485. Parts beyond the second are ignored.
        var t = val.Split('.');

        int retVal = 0;

        if (t.Length > 1)
        {
            int hour = 0;
            // A part that does not parse stays 0, so "x.15" gives 15 and "" gives 0.
            int.TryParse(t[0], out hour);

            int min = 0;
            int.TryParse(t[1], out min);

            retVal = (hour*60) + min;
        }
        if (t.Length == 1)
        {
            int hour = 0;
            int.TryParse(t[0], out hour);

            retVal = (hour*60);
                
        }

        return retVal;
    }

    /// <summary>
    /// Funktion som produces hela och halva timmar från minuter.
    /// Minuter avrundas till närmsta halvtima. Dvs 15 min = 30 minuter osv.
    /// </summary>
    /// <param name="val"></param>
    /// <returns></returns>
    public static string MinutesToHours(int val)
    {
        string addVal = "";

        string retVal = "";

        // Konvertera minuter till timmar
        TimeSpan t = TimeSpan.FromMinutes(val);

        // TotalHours keeps hours past a full day: 1560 minutes gives 26, where Hours would give 2.
        int hours = (int)t.TotalHours; // Om 26 timmar så krävs TotalHours
        int minutes = t.Minutes;

        // Rounds any remainder up to the next half hour: 495 minutes (8 h 15) gives "8,5" and 520
        // minutes (8 h 40) gives "9". Negative remainders are not above 0 and add nothing.
        if (minutes > 0)
        {
            if (minutes <= 30)
            {
                addVal = ",5";
            }
            else
            {
                hours++;
                
            }
        }
        retVal = hours.ToString();

        return retVal + addVal;
    }

    /// <summary>
    /// Konverterar timmar tillbaka med två decimalers precision
    /// Ex: 3001 min = 50,02
    /// </summary>
    /// <param name="val"></param>
    /// <returns></returns>
    public static string MinutesToHoursTwoDecimals(int val)
    {
        // Divides as double so the fraction survives; the "0.00" format uses the current culture's
        // decimal separator, so 3001 gives 50.0166…, shown as 50.02 or 50,02.
        var x = val / 60d;
        return x.ToString("0.00");
    }
    

    public static string MinutesToHoursNoRound(int val)
    {
        string retVal = "";

        string min = "";
        // Konvertera minuter till timmar
        TimeSpan t = TimeSpan.FromMinutes(val);

        // Days are folded back into hours, so 1505 minutes gives 25 hours and the result reads
        // "25.05".
        int hours = t.Days*24 + t.Hours;
        retVal = hours.ToString();

        // minuterna kommer att visas med 0 framför
        if(t.Minutes < 10)
        {
            min = "0" + t.Minutes.ToString();
        }
        else
        {
            min = t.Minutes.ToString();
        }

        return retVal + "." + min;
    }

    /// <summary>
    /// Returns 0 for null or unparseable text, since TryParse sets its out value to 0 on failure.
    /// </summary>
    public static int StringToInt(string val)
    {
        int numVal;
        int.TryParse(val, out numVal);

        return numVal;
    }

    /// <summary>
    /// Three outcomes: null for null or empty input, the parsed value on success, and new
    /// DateTime() (DateTime.MinValue) when parsing fails, so callers must treat that value as a
    /// failure.
    /// </summary>
    public static DateTime? StringToDate(string date)
    {
        if (!String.IsNullOrEmpty(date))
        {
            DateTime retVal;
            DateTime defaultVal = new DateTime();

            var checkDate =  DateTime.TryParse(date, out retVal);

            if (checkDate)
            {
                return retVal;
            }
            else
            {
                return defaultVal;
            }
        }
        
        return null;
    }

    /// <summary>
    /// Populerar ett datum med timme och minut från en tidstext
    /// </summary>
    /// <param name="date"></param>
    public static DateTime? StringToDate(string date, DateTime date2)
    {
        // A bare number from 1 to 23 becomes "H:00" so that TryParse reads it as a time; "0" and
        // other numbers pass through unchanged.
        if (!String.IsNullOrEmpty(date))
        {
            // Anges enbart en timme, t.ex. 8, så tolkas den som 8:00
            int t = 0;
            int.TryParse(date, out t);
            if(t > 0 && t < 24)
            {
                date = t.ToString() + ":00";
            }

            DateTime d;

            var checkDate = DateTime.TryParse(date, out d);

            if (checkDate)
            {
                // The parsed hour and minute are added to date2 rather than set, so date2 should
                // carry no time of its own: midnight plus "8:30" gives 08:30 on that day. Failed
                // parsing returns null.
                date2 = date2.AddHours(d.Hour);
                date2 = date2.AddMinutes(d.Minute);
                return date2;
            }
            else
            {
                return null;
            }
        }

        return null;
    }

    public static string CreateSMSDateText(tblEvent newEvent)
    {
        CultureInfo ci = CultureInfo.CurrentCulture;

        // The Substring below drops the last five characters of this long date text, so the text
        // must be at least five characters long.
        var stDate = newEvent.dateStart.ToLongDateString();

        // Joins the day name in the current culture with "en", the trimmed date, and the event
        // type's start and end times as formatted by Util.GetEventTime.
        return string.Format("{0}en {1} kl: {2}", newEvent.dateStart.ToString("dddd", ci.DateTimeFormat), stDate.Substring(0,stDate.Length - 5), Ixnerix.Common.Util.GetEventTime(newEvent.tblEventType.TimeStart, newEvent.tblEventType.TimeEnd));
    }

    /// <summary>
    /// Populerar olika felmeddelanden beroende på vilket systemevent som anropas.
    /// </summary>
    /// <param name="systemEvent"></param>
    /// <returns></returns>
    public static string ParseException(GlobalEnums.SystemEvents systemEvent)
    {
        // Needs a live HttpContext; the exception read below is whatever was stored in Items under
        // LAST_EXCEPTION_NAME earlier in the same request.
        var context = HttpContext.Current;

        Exception ex = context.Items[Constants.LAST_EXCEPTION_NAME] as Exception;

        if (ex != null)
        {
            switch (systemEvent)
            {
                case GlobalEnums.SystemEvents.MOVE_EVENT:

                    // The inner exception's ToString text, message and stack trace included, is
                    // searched case-insensitively for UNIQUE_KEY_ERROR; each unique-key case
                    // returns its own event's message on a match.
                    if (ex.InnerException != null && ex.InnerException.ToString().ToLower().Contains(Constants.UNIQUE_KEY_ERROR.ToLower()))
                    {
                        return Constants.MoveEventErrors.UNIQUE_KEY_MSG;
                    }
                    break;

                case GlobalEnums.SystemEvents.CREATE_ROLLING_EVENT:

                    if (ex.InnerException != null && ex.InnerException.ToString().ToLower().Contains(Constants.UNIQUE_KEY_ERROR.ToLower()))
                    {
                        return Constants.CreateRollingEventErrors.UNIQUE_KEY_MSG;
                    }
                    break;
                case GlobalEnums.SystemEvents.CREATE_FIXED_EVENT:

                    if (ex.InnerException != null && ex.InnerException.ToString().ToLower().Contains(Constants.UNIQUE_KEY_ERROR.ToLower()))
                    {
                        return Constants.CreateFixedEventErrors.UNIQUE_KEY_MSG;
                    }
                    break;
                case GlobalEnums.SystemEvents.CREATE_ROLL_REPEATER:

                    if (ex.InnerException != null && ex.InnerException.ToString().ToLower().Contains(Constants.UNIQUE_KEY_ERROR.ToLower()))
                    {
                        return Constants.CreateRepeaterErrors.UNIQUE_KEY_MSG;
                    }
                    break;
                case GlobalEnums.SystemEvents.UPDATE_SCHEMA:

                    if (ex.InnerException != null && ex.InnerException.ToString().ToLower().Contains(Constants.UNIQUE_KEY_ERROR.ToLower()))
                    {
                        return Constants.UpdateSchemaErrors.UNIQUE_KEY_MSG;
                    }
                    break;
                case GlobalEnums.SystemEvents.CREATE_SCHEMA:

                    if (ex.InnerException != null && ex.InnerException.ToString().ToLower().Contains(Constants.UNIQUE_KEY_ERROR.ToLower()))
                    {
                        return Constants.CreateSchemaErrors.UNIQUE_KEY_MSG;
                    }
                    break;
                case GlobalEnums.SystemEvents.DELETE_UNIT:

                    // These table-name checks are case-sensitive, unlike the unique-key checks.
                    if (ex.InnerException != null)
                    {
                        if(ex.InnerException.ToString().Contains("tblStationUnitMapping"))
                        {
                            return "Det går inte att ta bort denna ekonomiska grupp. <br/>Det finns en/flera station/er som har en koppling till denna ekonomisk grupp.<br/>Ta bort kopplingen under Stationer och försök igen.";
                        }

                        if(ex.InnerException.ToString().Contains("tblWeekTurnoverSchema"))
                        {
                            return "Det går inte att ta bort denna ekonomiska grupp.<br/>Bruttoomsättning har matats in för denna ekonomiska grupp.";
                        }
                    }
                    break;
                case GlobalEnums.SystemEvents.CREATE_BUILDER_SCHEMA:

                    if (ex.InnerException != null && ex.InnerException.ToString().ToLower().Contains(Constants.UNIQUE_KEY_ERROR.ToLower()))
                    {
                        return Constants.CreateBuilderSchemaErrors.UNIQUE_KEY_MSG;
                    }
                    break;
                           
            }

        }
        // Reached when there is no stored exception, no inner exception, no match, or an event
        // without a case.
        return Constants.DEFAULT_ERROR_MSG;
    }

    /// <summary>
    /// Returns the Monday starting d's week if it falls in month, otherwise steps forward a week at
    /// a time until a Monday does. Only the month number is compared, so from a December date with
    /// month 1 it finds a January Monday of the next year. month must be 1 to 12, or the recursion
    /// never stops.
    /// </summary>
    public static DateTime GetFirstMondayInMonthFromDate(DateTime d, int month)
    {
        DateTime firstWeekDay = GetMondayFromDate(d);

        if(month == firstWeekDay.Month)
        {
            return firstWeekDay;
        }

        firstWeekDay = firstWeekDay.AddDays(7);

        return GetFirstMondayInMonthFromDate(firstWeekDay, month);
    }

    /// <summary>
    /// Funktion som hämtar aktuell måndag fån aktuellt datum
    /// </summary>
    /// <param name="d"></param>
    /// <returns></returns>
    public static DateTime GetMondayFromDate(DateTime d)
    {
        // Om idag är måndag, returnera dagen
        if (d.DayOfWeek == DayOfWeek.Monday)
        {
            return d;
        }
        // Om inte statrta backåt till måndagen
        else
        {
            // DayOfWeek numbers Sunday as 0, so Sunday gives dayNr -1 and moves back 6 days, while
            // Tuesday (2) moves back 1. The time of day is kept.
            int dayNr = ((int)d.DayOfWeek) - 1;
            d = d.AddDays( -(dayNr == -1 ? 6 : dayNr));
            return d;
        }
    }

    /// <summary>
    /// Funktion som returnerar ett lokalt dagnamn utifrån ett datum
    /// </summary>
    /// <param name="date"></param>
    /// <returns></returns>
    public static string GetLocalDayName(DateTime date)
    {
        DayOfWeek day = date.DayOfWeek;

        switch (day)
        {
            case DayOfWeek.Friday:
                return "Fredag";
            case DayOfWeek.Monday:
                return "Måndag";
            case DayOfWeek.Saturday:
                return "Lördag";
            case DayOfWeek.Sunday:
                return "Söndag";
            case DayOfWeek.Thursday:
                return "Torsdag";
            case DayOfWeek.Tuesday:
                return "Tisdag";
            case DayOfWeek.Wednesday:
                return "Onsdag";
            // Only reached for values outside the seven DayOfWeek members.
            default:
                return "";
        }
    }

    public static string getISOWeek(DateTime day)
    {
        
        // Weeks start on Monday and week 1 is the first week with at least four days in the new
        // year; the calendar comes from the current culture.
        return CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(day, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday).ToString();
    }

    /// <summary>
    /// Metoden plockar ut system event, populerar rätt felmeddelande och sätter cookien.
    /// Systemeventen läggs till i Constans som en CONST
    /// </summary>
    /// <param name="systemEvent"></param>
    public static void SetExceptionErrorMessage(GlobalEnums.SystemEvents systemEvent)
    {
        // Replaces any pending message with the one mapped from the stored exception;
        // AppendExceptionErrorMessage adds to it instead.
        string errMsg = ParseException(systemEvent);

        SetErrorMessage(errMsg);
    }

    public static void AppendExceptionErrorMessage(GlobalEnums.SystemEvents systemEvent)
    {
        string errMsg = ParseException(systemEvent);

        AppendErrorMessage(errMsg);
    }

    private static void AppendUserMsg(string msg, string type)
    {
        var context = HttpContext.Current;

        var aCookie = context.Request.Cookies["msg"];
        // When the request already carries a msg cookie, the new text is joined to that cookie's
        // value after a horizontal-rule tag and msgType is left as it was. Otherwise fresh msg and
        // msgType cookies are added to the response.
        if (aCookie != null && aCookie.Value != null)
        {
            aCookie.Value = aCookie.Value + "<hr noshade=noshade />" + msg;
        }
        else
        {
            context.Response.Cookies.Add(new HttpCookie("msg", msg));
            context.Response.Cookies.Add(new HttpCookie("msgType", type));
        }
    }


    private static void SetUserMsg(string msg, string type)
    {
        var context = HttpContext.Current;

        // Overwrites both cookies on the response, dropping any earlier text.
        context.Response.Cookies.Add(new HttpCookie("msg", msg));
        context.Response.Cookies.Add(new HttpCookie("msgType", type));
    }

    /// <summary>
    /// Funktion for generating success message in cookie
    /// </summary>
    public static void SetSuccessMessage(string msg)
    {
        SetUserMsg(msg, "success");
    }

    public static void SetErrorMessage(string msg)
    {
        SetUserMsg(msg, "error");
    }

    public static void AppendSuccessMessage(string msg)
    {
        AppendUserMsg(msg, "success");
    }

    public static void AppendErrorMessage(string msg)
    {
        AppendUserMsg(msg, "error");
    }

    /// <summary>
    /// Poulerar en default error msg 
    /// </summary>
    public static void AppendDefaultErrorMessage()
    {
        AppendUserMsg(Constants.DEFAULT_ERROR_MSG, "error");
    }

    public static void AppendDefaultSuccessMessage()
    {
        AppendUserMsg(Constants.DEFAULT_SUCCESS_MSG, "success");
    }

    public static void SetDefaultErrorMessage()
    {
        SetUserMsg(Constants.DEFAULT_ERROR_MSG, "error");
    }

    public static void SetDefaultSuccessMessage()
    {
        SetUserMsg(Constants.DEFAULT_SUCCESS_MSG, "success");
    }

    public static void SetSystemErrorMessage(string msg)
    {
        var context = HttpContext.Current;

        // Items lasts only for the current request, so GetSystemErrorMessage sees this value only
        // within it and returns null when nothing, or a non-string, is stored.
        context.Items["systemError"] = msg;
    }
    public static string GetSystemErrorMessage()
    {
        var context = HttpContext.Current;

        return context.Items["systemError"] as string;
    }

    public static string SetToolTip(string key)
    {
        // key is placed into the title attribute as given.
        return "<img src='static/gfx/ico/help.png' alt='' class='tooltip tooltipImg' title='" + key + "' /> ";
    }

    /// <summary>
    /// Feeedback tilll start efter utförd funktion
    /// </summary>
    public static void RedirectLostPass(bool success)
    {
        var context = HttpContext.Current;

        var fileName = context.Request.RawUrl;
        // lp is 1 on success and 0 otherwise; Redirect ends the current response.
        context.Response.Redirect(fileName + "?lp=" + Convert.ToInt32(success));
    }

    /// <summary>
    /// Feeedback tilll start efter utförd funktion
    /// </summary>
    public static void RedirectSuccess()
    {
        // With an empty key no query name matches, so every value is carried over unchanged.
        RedirectSuccess("", "");
    }

    public static void RedirectSuccess(string key, string value)
    {
        var context = HttpContext.Current;

        var newPara = new StringBuilder();
        foreach (string s in context.Request.QueryString)
        {
            var stmp = context.Request.QueryString.Get(s);

            // Skips null names and names starting with "__". A name equal to key, ignoring case,
            // gets value; key is not added when it is absent. Each pair ends with '&'.
            if (s != null && !s.StartsWith("__"))
            {
                if (s.ToLower() == key.ToLower())
                {
                    newPara.AppendFormat("{0}={1}&", s, value);
                }
                else
                {
                    newPara.AppendFormat("{0}={1}&", s, stmp);
                }
            }
        }

        // Redirects to the current file name with .aspx appended, relative to the current folder.
        context.Response.Redirect( Path.GetFileNameWithoutExtension(context.Request.RawUrl) + ".aspx?" + newPara );
    }

    /// <summary>
    /// Display: 8:15
    /// DB: 495
    /// </summary>
    /// <param name="timeInMinutes"></param>
    /// <returns></returns>
    public static string GetDisplayHoursAndMinutes(int timeInMinutes)
    {
        try
        {
            int hours = 0;
            int minutes = 0;
            // Zero or negative input gives an empty string; 495 gives "8:15" and 480 gives "8:00".
            if (timeInMinutes > 0)
            {
                hours = timeInMinutes / 60;
                minutes = timeInMinutes % 60;

                if (minutes > 0)
                {
                    return String.Format("{0}:{1}", hours, minutes.ToString("0#"));
                }
                else
                {
                    return String.Format("{0}:00", hours);
                }
            }
        }
        catch { }
        return "";
    }

    /// <summary>
    /// Display: 8:15 timmar
    /// DB: 495
    /// </summary>
    /// <param name="timeInMinutes"></param>
    /// <returns></returns>
    public static string ConvertMinutesToDisplayHoursAndMinutes(int timeInMinutes)
    {
        try
        {
            int hours = 0;
            int minutes = 0;
          
            // Integer division and remainder both truncate toward zero, so taking Abs of each
            // keeps them matched: -75 gives hours 1, minutes 15 and "-1:15", and -30 gives
            // "-0:30".
            string sign = timeInMinutes < 0 ? "-" : "";
            hours = Math.Abs(timeInMinutes / 60);
            minutes = Math.Abs(timeInMinutes % 60);

            if (minutes > 0)
            {
                return String.Format("{0}{1}:{2}", sign, hours, minutes.ToString("0#"));
            }
            else
            {
                return String.Format("{0}{1}:00", sign, hours);
            }
        }
        catch { }
        return "";
    }

    public static bool EnumEventClassTypeRange(int pkId)
    {
        // Gives true for every pkId.
        return true;
    }
}
