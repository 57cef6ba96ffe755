/*
 * Keeps per-user web state in static properties, using three ASP.NET stores. Selections and
 * filters that must last across requests live in the session. Values that last only for the
 * current request live in HttpContext.Items. Schema and repeater-date choices live in cookies so
 * they outlast the session. The cookie-backed getters check Items first; on the first read they
 * copy the cookie value into Items, so later reads in the same request skip the cookie. Their
 * setters write both the response cookie and Items, so the new value is visible at once.
 * CurrentSchema and CurrentTaxiSchema load a tblSchema through SchemaManager from the selected
 * schema key, once per request.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;

/// <summary>
/// Holds no instance data; every member is static and reads HttpContext.Current, so the properties
/// need an active request.
/// </summary>
public class CurrentState
{
    public CurrentState()
    {
    }

    /// <summary>
    /// The getter stores an empty StringCollection in the session on first use, so callers normally
    /// get a collection rather than null. It returns null only if something else stored a
    /// non-StringCollection under the same key, because the as cast then fails.
    /// </summary>
    public static StringCollection SelectedUsers 
    {
        get
        {
            if(HttpContext.Current.Session["SelectedUsers"] == null)
                HttpContext.Current.Session["SelectedUsers"] = new StringCollection();
            return HttpContext.Current.Session["SelectedUsers"] as StringCollection;
        }
        set
        {
            HttpContext.Current.Session["SelectedUsers"] = value;
        }
    }



    /// <summary>
    /// Same lazy-create pattern as SelectedUsers, under its own session key.
    /// </summary>
    public static StringCollection SelectedObjects
    {
        get
        {
            if (HttpContext.Current.Session["SelectedObjects"] == null)
                HttpContext.Current.Session["SelectedObjects"] = new StringCollection();
            return HttpContext.Current.Session["SelectedObjects"] as StringCollection;
        }
        set
        {
            HttpContext.Current.Session["SelectedObjects"] = value;
        }
    }

    /// <summary>
    /// Expires the auth cookies before abandoning the session, while the request and session are
    /// still reachable. The null checks let this run outside a request or where session state is
    /// unavailable.
    /// </summary>
    public static void ClearState()
    {
        HttpContext context = HttpContext.Current;
        if (context != null)
        {
            ClearAuthCookies(context);
            if (context.Session != null)
            {
                context.Session.Abandon();
            }
        }
    }

    /// <summary>
    /// Does nothing when called outside a request.
    /// </summary>
    public static void ClearAuthCookies()
    {
        HttpContext context = HttpContext.Current;
        if (context != null)
        {
            ClearAuthCookies(context);
        }
    }

    /// <summary>
    /// Only cookie names the browser sent in this request are visited, and only the two listed
    /// names are acted on. Every exception is swallowed, both per cookie and for the whole loop, so
    /// a failure never reaches the caller.
    /// </summary>
    public static void ClearAuthCookies(HttpContext hc)
    {
        try
        {
            string[] cookies = hc.Request.Cookies.AllKeys;
            foreach (string cookie in cookies)
            {
                try
                {
                    if (cookie == ".IXNERIX" || cookie == "ASP.NET_SessionId" )
                    {
                        // An expiry ten days in the past makes the browser delete the cookie when
                        // it receives this response.
                        hc.Response.Cookies[cookie].Expires = DateTime.Now.AddDays(-10);
                        continue;
                    }
                }
                catch (Exception) { }
            }
        }
        catch (Exception) { }
    }



    /// <summary>
    /// Request-scoped and read-only here. It yields null when nothing was stored or the stored
    /// object is not an Exception.
    /// </summary>
    public static Exception LastException
    {
        get
        {
            return HttpContext.Current.Items["LastException"] as Exception;
        }
    }

    /// <summary>
    /// Request-scoped, so it does not survive to the next request. When unset it defaults to
    /// today's date in yyyy-MM-dd form, a value that SelectedDate can always parse.
    /// </summary>
    public static string SelectedWeek
    {
		get
		{
			string selectedWeek = HttpContext.Current.Items["WeekDatepickerValue"] as string;
			if (selectedWeek == null)
				selectedWeek = DateTime.Today.ToString("yyyy-MM-dd");
			return selectedWeek;
		}
		set
		{
			HttpContext.Current.Items["WeekDatepickerValue"] = value;
		}
    }

    /// <summary>
    /// Same as SelectedWeek but under its own Items key; its fallback is also today's date, not the
    /// first day of the month.
    /// </summary>
    public static string SelectedMonth
    {
        get
        {
            string selectedMonth = HttpContext.Current.Items["MonthDatepickerValue"] as string;
            if (selectedMonth == null)
                selectedMonth = DateTime.Today.ToString("yyyy-MM-dd");
            return selectedMonth;
        }
        set
        {
            HttpContext.Current.Items["MonthDatepickerValue"] = value;
        }
    }

    /// <summary>
    /// DateTime.Parse uses the current culture and throws FormatException if a setter stored text
    /// it cannot parse.
    /// </summary>
    public static DateTime SelectedDateByMonth
    {
        get { return DateTime.Parse(SelectedMonth); }
    }

    /// <summary>
    /// Parses SelectedWeek in the same way; the default value always parses.
    /// </summary>
    public static DateTime SelectedDate
    {
        get { return DateTime.Parse(SelectedWeek); }
    }

    /// <summary>
    /// Returns null when neither Items nor the request cookie holds a value.
    /// </summary>
    public static string SelectedTaxiSchema
    {
        get 
		{
			HttpContext context = HttpContext.Current;
			string verkosched = context.Items["SelectedTaxiSchema"] as string;
			if (verkosched == null)
            {
                HttpCookie cookie = context.Request.Cookies.Get("SelectedTaxiSchema");
                if (cookie != null)
                {
                    HttpContext.Current.Items["SelectedTaxiSchema"] = cookie.Value;
                    verkosched = cookie.Value;
                }
            }
			return verkosched;

        }
        set
        {
            // No Expires is set, so the browser keeps this cookie only for its current session,
            // unlike SelectedSchema's one-year cookie.
            var verkoSchemaCookie = new HttpCookie("SelectedTaxiSchema", value);
            HttpContext.Current.Response.Cookies.Add(verkoSchemaCookie);
			HttpContext.Current.Items["SelectedTaxiSchema"] = value;
		}
    
    }

    /// <summary>
    /// Same Items-then-cookie lookup as SelectedTaxiSchema, returning null when neither holds a
    /// value.
    /// </summary>
    public static string SelectedSchema 
    {
		get 
		{
			HttpContext context = HttpContext.Current;
			string schedule = context.Items["SelectedSchema"] as string;
			if (schedule == null) 
            {
                HttpCookie cookie = context.Request.Cookies.Get("SelectedSchema");
                if (cookie != null)
                {
                    HttpContext.Current.Items["SelectedSchema"] = cookie.Value;
                    schedule = cookie.Value;
                }
            }
			return schedule;
		}
		set 
		{
            // Removing any earlier response cookie first means setting this twice in one request
            // still sends a single SelectedSchema cookie.
            HttpContext.Current.Response.Cookies.Remove("SelectedSchema");
            var cookie = new HttpCookie("SelectedSchema", value) {Expires = DateTime.Today.AddYears(1)};
		    HttpContext.Current.Response.Cookies.Add(cookie);
			HttpContext.Current.Items["SelectedSchema"] = value;
		}
    }

    /// <summary>
    /// Request-scoped; it reads as an empty string, never null, when unset.
    /// </summary>
    public static string SelectedUserId 
    {
		get
		{
			string userId = HttpContext.Current.Items["SelectedUserId"] as string;
			if (userId == null)
				userId = String.Empty;
			return userId;
		}
		set
		{
			HttpContext.Current.Items["SelectedUserId"] = value;
		}
    
    }

    /// <summary>
    /// Session-scoped filter text; it reads as an empty string when unset.
    /// </summary>
    public static string ProjectFilter 
    {
        get
        {
            string projectFilter = HttpContext.Current.Session["ProjectFilter"] as string;
            if (projectFilter == null)
                projectFilter = String.Empty;
            return projectFilter;
        }
        set
        {
            HttpContext.Current.Session["ProjectFilter"] = value;
        }

    }

    /// <summary>
    /// Session-scoped; it reads as an empty string when unset.
    /// </summary>
    public static string CurrentStaffId
    {
        get
        {
            string targetStaffId = HttpContext.Current.Session["CurrentStaffId"] as string;
            if (targetStaffId == null)
                targetStaffId = String.Empty;
            return targetStaffId;
        }
        set
        {
            HttpContext.Current.Session["CurrentStaffId"] = value;
        }

    }
    /// <summary>
    /// Session-scoped; it reads as an empty string when unset.
    /// </summary>
    public static string ProjectActivityFilter 
    {
        get
        {
            string projectFilter = HttpContext.Current.Session["ProjectActivityFilter"] as string;
            if (projectFilter == null)
                projectFilter = String.Empty;
            return projectFilter;
        }
        set
        {
            HttpContext.Current.Session["ProjectActivityFilter"] = value;
        }

    }

    /// <summary>
    /// Request-scoped; it reads as an empty string when unset.
    /// </summary>
    public static string CurrentNewCrudItemName
    {
        get
        {
            string crudItemName = HttpContext.Current.Items["CurrentNewCrudItemName"] as string;
            if (crudItemName == null)
                crudItemName = String.Empty;
            return crudItemName;
        }
        set
        {
            HttpContext.Current.Items["CurrentNewCrudItemName"] = value;
        }

    }

    /// <summary>
    /// Cookie-backed like SelectedTaxiSchema: it returns null when absent, and its setter writes a
    /// browser-session cookie plus the Items entry.
    /// </summary>
    public static string CurrentRepeaterStartDate
    {
        get
        {
            HttpContext context = HttpContext.Current;
            string currentRepeaterStartDate = context.Items["CurrentRepeaterStartDate"] as string;
            if (currentRepeaterStartDate == null)
            {
                HttpCookie cookie = context.Request.Cookies.Get("CurrentRepeaterStartDate");
                if (cookie != null)
                {
                    HttpContext.Current.Items["CurrentRepeaterStartDate"] = cookie.Value;
                    currentRepeaterStartDate = cookie.Value;
                }
            }
            return currentRepeaterStartDate;
            
        }
        set
        {
            var currentRepeaterStartDateCookie = new HttpCookie("CurrentRepeaterStartDate", value);
            HttpContext.Current.Response.Cookies.Add(currentRepeaterStartDateCookie);
            HttpContext.Current.Items["CurrentRepeaterStartDate"] = value;
            
        }

    }
    /// <summary>
    /// Mirrors CurrentRepeaterStartDate under its own key.
    /// </summary>
    public static string CurrentRepeaterEndDate
    {
        get
        {
            HttpContext context = HttpContext.Current;
            string currentRepeaterEndDate = context.Items["CurrentRepeaterEndDate"] as string;
            if (currentRepeaterEndDate == null)
            {
                HttpCookie cookie = context.Request.Cookies.Get("CurrentRepeaterEndDate");
                if (cookie != null)
                {
                    HttpContext.Current.Items["CurrentRepeaterEndDate"] = cookie.Value;
                    currentRepeaterEndDate = cookie.Value;
                }
            }
            return currentRepeaterEndDate;
        }
        set
        {
            var currentRepeaterEndDateCookie = new HttpCookie("CurrentRepeaterEndDate", value);
            HttpContext.Current.Response.Cookies.Add(currentRepeaterEndDateCookie);
            HttpContext.Current.Items["CurrentRepeaterEndDate"] = value;
        }

    }

	/// <summary>
	/// The loaded schema is cached in Items, so SchemaManager is asked once per request. If
	/// GetSchema returns null, the lookup runs again on each read. The setter changes only this
	/// request's copy, not the SelectedTaxiSchema cookie.
	/// </summary>
	public static tblSchema CurrentTaxiSchema
	{
		get
		{
			HttpContext context = HttpContext.Current;
			var schema = context.Items["CurrentTaxiSchema"] as tblSchema;
			if (schema == null)
            {
                schema = SchemaManager.Instance.GetSchema(SelectedTaxiSchema);
                context.Items["CurrentTaxiSchema"] = schema;
            }
			return schema;
		}
		set
		{
			HttpContext.Current.Items["CurrentTaxiSchema"] = value;
		}
	}

	/// <summary>
	/// Same per-request caching as CurrentTaxiSchema, keyed off SelectedSchema.
	/// </summary>
	public static tblSchema CurrentSchema
	{
        get
        {
            HttpContext context = HttpContext.Current;
            var schema = context.Items["CurrentSchema"] as tblSchema;
            if (schema == null)
            {
                schema = SchemaManager.Instance.GetSchema(SelectedSchema);
                context.Items["CurrentSchema"] = schema;
            }
            return schema;
        }
        set
        {
            HttpContext.Current.Items["CurrentSchema"] = value;
        }
    }
}
