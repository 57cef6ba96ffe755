/*
 * Shows a month view of the current taxi schema. OnInit clears the "SelectedObjects" session entry
 * when the user arrives from a different page. It then works out owner access, which shows the
 * add-object panel only to owners and hides the job-request panel in every case. Page_Load takes
 * the month from the d query parameter or the shared state, then computes the month's first day,
 * its day count and the first day of the next month, and hides the schema panel when no taxi
 * schema is selected. The schema, its owner list and the ownership result are each loaded lazily
 * and cached for the life of the control. The remaining methods return HTML and CSS strings for
 * month navigation and event images; the image methods read the currentEvent and currentEventType
 * fields, which have to be set before each call.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;

using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic;
using System.Collections.Generic;

public partial class ctrl_schema_ctrlSchemaTypeTaxi : System.Web.UI.UserControl
{
    SchemaManager sm = SchemaManager.Instance;
    /// <summary>
    /// StartDate is the first day of the month, and EndDate is the first day of the following
    /// month, so the range excludes EndDate.
    /// </summary>
    public DateTime StartDate;
    public DateTime EndDate;
    public tblEvent currentEvent;
    public tblEventType currentEventType;
    public int numDays;
    public string strCount;
    public List<tblEventType> eventTypeList;
    public string SelectedMonth { get; set; }
    public string numCols = "0";
    public int rowcount = 3;

    private string rawUrl = "";
    private string currentUserId = "";

    protected override void OnInit(EventArgs e)
    {
        if (Request.UrlReferrer != null)//Request.UrlReferrer is not null from the second access to page bookableitemschema.aspx
        {
            // Both pages are compared by file name without extension, in lower case.
            string prevUrl = Path.GetFileNameWithoutExtension(Request.UrlReferrer.LocalPath).ToLower();
            rawUrl = Path.GetFileNameWithoutExtension(Request.RawUrl).ToLower();
            switch (rawUrl)
            {
                // On bookableitemschema, rawUrl is replaced by the referrer's name, so the
                // comparison below matches and the session selection is kept. For example, a
                // referrer of Foo.aspx gives "foo" on both sides.
                case "bookableitemschema":
                    rawUrl = prevUrl;
                    break;
            }
            if (prevUrl != rawUrl)
                Session.Remove("SelectedObjects");//clears session whenever enters from different page
        }

        base.OnInit(e);

        loadCurrentUserAccess();
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        ctrlTaxiSchemaPicker1.SchemaType = "2";

        string strStartDate = Request.QueryString["d"];
        if (strStartDate != null)
        {
            DateTime dt;
            // An unparseable d changes nothing here, and SelectedMonth stays unset, so the month
            // navigation links render as empty strings.
            if (DateTime.TryParse(strStartDate, out dt))
            {
                StartDate = dt;
                CurrentState.SelectedMonth = strStartDate;
                SelectedMonth = strStartDate;
            }                
        }
        else
        {
            SelectedMonth = CurrentState.SelectedMonth;
        }

        DateTime day = CurrentState.SelectedDateByMonth;

        // Recomputed from SelectedDateByMonth in every case. For a 30-day month, numDays is 30 and
        // EndDate is the first day plus 30 days, which is the first of the next month.
        StartDate = new DateTime(CurrentState.SelectedDateByMonth.Year, CurrentState.SelectedDateByMonth.Month, 1);
        numDays = DateTime.DaysInMonth(StartDate.Year, StartDate.Month);
        EndDate = StartDate.AddDays(numDays);

        // Stores the month start as CurrentDate, which also writes it to ViewState.
        SetDate(StartDate);

        if (CurrentSchema == null)
        {
            pnlSchema.Visible = false;
        }
    }

	private void loadCurrentUserAccess()
	{
		currentUserId = IxbeDex.CurrentUser.User.pkId;

		//Checks whether the schema viewed is owned by the current user
		if (IsOwnerSchema())
		{
			// Owners can add objects; the job-request panel is hidden whether or not the user owns
			// the schema.
			DisplayAddObject = true;
			DisplayJobRequest = false;
		}
		else
		{
			DisplayAddObject = false;
			DisplayJobRequest = false;
		}
	}
	
    /// <summary>
    /// Returns a CSS display value: block for owners and none for everyone else.
    /// </summary>
    public string IsRealSchemaOwnerDisplay()
    {
        if (IsOwnerSchema()) return "block";

		return "none";
    }

    private void LoadEventTypes()
    {
        // Uses the company's event type templates, leaving out the empty-name marker type and any
        // inactive types.
        eventTypeList = sm.GetEventTypeTemplateFromCompanyId(IxbeDex.CurrentUser.CompanyId).Where(e => e.Name != Ixnerix.Common.Constants.EMPTY_EVENTTYPE_NAME && e.isActive).ToList();

    }

    public bool displaySchemaDate = true;
    public bool DisplaySchemaDate
    {
        get { return displaySchemaDate; }
        set { displaySchemaDate = value; }
    }

    public bool DisplayJobRequest
    {
        get { return divJobRequest.Visible; }
        set { divJobRequest.Visible = value; }
    }
    public bool DisplayAddObject
    {
        get { return divAddObject.Visible; }
        set { divAddObject.Visible = value; }
    }

    public void SetDate(DateTime date)
    {
        CurrentDate = date;
    }

    public void SetDate(string date)
    {
        DateTime dt = System.DateTime.Now;
        // An empty string gives the Monday of the current week. A non-empty string that fails to
        // parse gives DateTime.MinValue, because TryParse overwrites its out argument.
        if (!string.IsNullOrEmpty(date)) DateTime.TryParse(date, out dt);
        else dt = GlobalFunctions.GetMondayFromDate(System.DateTime.Now);
        
        CurrentDate = dt;
    }
    
    public string GetMonthName(int monthNumber)
    {
        DateTime result = CurrentMonth.AddMonths(monthNumber);
        string month = result.ToString("MMMM");
        string year = CurrentMonth.ToString("yyyy");
        // Capitalises the first letter of the month name, which is formatted by the current
        // culture, and appends the year.
        return char.ToUpper(month[0]) + month.Substring(1) + " " + year;
    }

    public string GetMonthName(string date)
    {
        DateTime dt;
        // Formats SelectedMonth; an unset or unparseable value gives an empty string.
        if (DateTime.TryParse(SelectedMonth, out dt))
        {
            string month = dt.ToString("MMMM");
            string year = dt.ToString("yyyy");
            return char.ToUpper(month[0]) + month.Substring(1) + " " + year;
        }
        return "";
    }

    public string GetNextWeek()
    {
        DateTime dt;
        if (DateTime.TryParse(SelectedMonth, out dt))
        {
            // Builds a clickable element that reloads the page with d set to one month after
            // SelectedMonth; Page_Load then stores that date in the shared state.
            return string.Format("<b style='cursor:pointer'" +
                "onclick=\"window.location.href='?d={0}'\"" +
                " class='next' title='" + GetMonthName(dt.Month + 1) + "'>Kommande månad</b>", dt.AddMonths(+1).ToString("yyyy-MM-dd"));

        }

        return "";
    }


    public string GetPrevWeek()
    {
        DateTime dt;
        DateTime.TryParse(SelectedMonth, out dt);

        if (DateTime.TryParse(SelectedMonth, out dt))
        {
            return string.Format("<b style='cursor:pointer'" +
                " onclick=\"window.location.href='?d={0}'\"" +
                " class='prev' title='" + GetMonthName(dt.Month - 1) + "'>Föregående månad</b>", dt.AddMonths(-1).ToString("yyyy-MM-dd"));

        }

        return "";
    }

    #region Methods

    public DateTime _CurrentMonth;
    public DateTime CurrentMonth
    {
        get
        {
            // A value equal to default(DateTime) means the field is unset, so it is filled with
            // the first day of SelectedDateByMonth's month.
            if (_CurrentMonth == new DateTime())
            {
                _CurrentMonth = new DateTime(CurrentState.SelectedDateByMonth.Year, CurrentState.SelectedDateByMonth.Month, 1);
            }
            return _CurrentMonth;
        }
        set 
        { 
            _CurrentMonth = value;
        }
    }

    private tblSchema _CurrentSchema;
    public tblSchema CurrentSchema
    {
        get 
        {                    
            // Null is the unset marker, so while no taxi schema is selected the shared state is
            // read again on every access.
            if(_CurrentSchema == null)
            {
                _CurrentSchema = CurrentState.CurrentTaxiSchema;
            }

            return _CurrentSchema; 
        }
        set 
        {
            _CurrentSchema = value; 
        }
    }

    private List<tblSchemaOwnerMapping> _OwnerList;
    public List<tblSchemaOwnerMapping> OwnerList
    {
        get
        {            
            // Loaded once, and only when a schema exists; otherwise it stays null.
            if (_OwnerList == null && CurrentSchema != null)
            {
                _OwnerList = sm.GetOwnersFromSchemaId(CurrentSchema.pkId);
            }
            return _OwnerList; 
        }
        set { _OwnerList = value; }
    }

    /// <summary>
    /// Caches the ownership result; null means it has not been computed yet.
    /// </summary>
    private bool? _IsOwnerSchema = null;
    public bool IsOwnerSchema()
    {
        if (_IsOwnerSchema != null) return _IsOwnerSchema.Value;

        // Users at level 500 or above count as owners without checking the owner list.
        if (IxbeDex.CurrentUser.User.UserLevel >= 500 && IxbeDex.CurrentUser.User.UserLevel != null)
        {
            _IsOwnerSchema = true;
            return _IsOwnerSchema.Value;
        }

        if (OwnerList != null)
        {
            // The user is an owner when any owner mapping has their user id.
            if(OwnerList.Count(u => u.FkUserId == IxbeDex.CurrentUser.User.pkId) > 0)
            {
                _IsOwnerSchema = true;
                return _IsOwnerSchema.Value;
            }

            _IsOwnerSchema = false;
            return _IsOwnerSchema.Value;
        }

        // With no owner list, because there is no schema, the user is not an owner.
        _IsOwnerSchema = false;

        return _IsOwnerSchema.Value;
    }

    #endregion

    #region Properties

    public string strStartDate
    {
        get { return StartDate.ToShortDateString(); }
    }

    private DateTime _CurrentDate;
    public DateTime CurrentDate
    {
        get
        {
            // Same lazy pattern as before: year 1 means unset, and the value is restored from
            // ViewState or taken from the current time.
            if (this._CurrentDate.Year == 1)
            {
                if (this.ViewState["currentDate"] != null) this._CurrentDate = (DateTime)this.ViewState["currentDate"];
                else this._CurrentDate = System.DateTime.Now;
            }
            return _CurrentDate;
        }
        set
        {
            _CurrentDate = value;
            this.ViewState["currentDate"] = value;
        }
    }

    #endregion



    #region Printing page

    public string GetSchemaName()
    {
        if (CurrentSchema != null)
        {
            return CurrentSchema.name;
        }
        else
        {
            return "Tomt Schema";
        }
    }

    public string GetBgImageCss(object c, object b)
    {
        string strW = "15";
        string strH = "15";

        string strC = c as string;
        string strB = b as string;

        // Falls back to a default colour and background image when either value is missing.
        if (string.IsNullOrEmpty(strC)) strC = "770e0e";
        if (string.IsNullOrEmpty(strB)) strB = "bgE0.png";

        return string.Format("background-image:url(static/gfx/event/img/EventImg.ashx?c={0}&p={1}&w={2}&h={3});", strC, strB, strW, strH);
    }

    public string GetBgImage()
    {
        string strW = "20";
        string strH = "20";

        string strSchedule = "";

        if (currentEvent != null)
        {
            // A missing currentEventType falls through to the default colour and image below.
            if (currentEventType == null || currentEventType.DisplayDate != Ixnerix.Common.Constants.EMPTY_EVENTTYPE_NAME)
            {
                string strC = "770e0e";
                string strB = "bgE0.png";
                string strL = "?";
                // lc carries the event's Count, while t is always "?" and s is empty.
                string strLC = currentEvent.Count.ToString();

                if (currentEventType != null)
                {
                    strSchedule = "";

                    if (currentEventType.Color != null) strC = currentEventType.Color;
                    if (currentEventType.BgImage != null) strB = currentEventType.BgImage;

                }


                return string.Format("<img src='static/gfx/event/img/EventImg.ashx?c={0}&p={1}&w={2}&h={3}&t={4}&s={5}&lc={6}' />", strC, strB, strW, strH, strL, strSchedule, strLC);
            }
            else
            {
                // An event whose type is the empty marker gets a blank placeholder of the same
                // 20×20 size, which keeps the layout aligned.
                return string.Format("<div style='width:{0}px;height:{1}px;'></div>",strW,strH);
            }
        }
        else
        {
            return string.Format("<div style='width:{0}px;height:{1}px;'></div>", strW, strH);
        }
    }

    public string GetEventDescription(string desc)
    {
        // A whitespace-only description gives an empty string; any other description is returned
        // untrimmed.
        if (desc.Trim().Length > 0)
        {
            return desc;
        }
        else
        {
            return "";
        }
    }

    public string GetEventDescription()
    {
        if (currentEvent != null)
        {
            if (currentEventType != null && !string.IsNullOrEmpty(currentEventType.Alias)) return currentEventType.Alias;
        }

        return "";
    }

    public string AddTooltipCssClass(string cssClass)
    {
        // Adds the tooltip class under the same conditions in which GetEventDescription returns an
        // alias, so the class and the tooltip text go together.
        if (currentEvent != null && currentEventType != null && !string.IsNullOrEmpty(currentEventType.Alias)) return cssClass + " tooltip";

        return cssClass;
    }

    public string AddTooltipCssClassCtx(string cssClass, string desc)
    {
        if (!string.IsNullOrEmpty(desc)) return cssClass + " tooltip";
        return cssClass;
    }

    #endregion
}
