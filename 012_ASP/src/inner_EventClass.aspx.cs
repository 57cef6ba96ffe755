/*
 * Code-behind for a page that lists an event's classes in a repeater, offers three extra dropdown
 * rows for adding more, and on save rebuilds those classes from the posted form. Page_Load finds
 * the event's type, either from the event itself or from the staff timer's event, and binds the
 * repeater and the dropdowns; the repeater markup reads EventClassTypesForRepeater, Factor and
 * HasFactor. On save, form keys are parsed into EventClassRow values, and
 * CreateEventClassesForEventType copies the event's type as a custom type, moves the event onto
 * it, creates one class per row and updates overtime.
 */
using StaffTimer = Ixnerix.BusinessLogic.StaffTimer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic.StaffTimer;

public partial class Ajax_V2_EventClass : System.Web.UI.Page
{
    public string EventId = "";
    public string StaffId = "";
    public string PkEventTypeId = "";
    public string FkEventTypeId = "";
    public string EventClassTypeId = "";
    public string EventTimeEnd = "00:00";
    public string EventTimeStart = "00:00";
    /// <summary>
    /// Shared SchemaManager singleton; every data lookup and write on this page goes through it.
    /// </summary>
    private readonly SchemaManager sm = SchemaManager.Instance;
    /// <summary>
    /// Cache behind EventClassTypesForRepeater, built on first read within this page instance.
    /// </summary>
    List<tblEventClassType> _eventClassTypesForRepeater = null;
    /// <summary>
    /// Cache behind EventClassTypes, so the active types are loaded at most once per request even
    /// though several controls bind to them.
    /// </summary>
    List<tblEventClassType> _eventClassTypes = null;

    protected void Page_Load(object sender, EventArgs e)
    {
        EventId = Request.QueryString["eid"];
        StaffId = Request.QueryString["sid"];

        // Binding runs only on the first GET. On postback the controls are rebuilt from view
        // state, so rebinding here would overwrite the user's choices before saveBtn_OnClick reads
        // them.
        if (String.IsNullOrWhiteSpace(EventId) || this.IsPostBack)
            return;

        // The event id is kept in a hidden field because the save handler reads it from there, not
        // from the query string.
        hfEventId.Value = EventId;
        var theEvent = sm.RetrieveEventWithAllInfo(EventId);
        var stafftime = StaffTimer.Manager.Instance.GetFromId(StaffId);
        tblEventType eventType;
        if (theEvent != null)
        {
            eventType = theEvent.tblEventType;
        }
        else
        {
            // With no stored event, the event type comes from the event on the staff timer entry
            // found by the sid parameter; without one, nothing is bound.
            if (stafftime.tblEvent == null)
                return;
            eventType = stafftime.tblEvent.tblEventType;
        }

        if (eventType == null) return;

        var eventClassesWithType = CreateClassList(eventType);
        if (eventClassesWithType.Any())
        {
            repEventClass.DataSource = eventClassesWithType;
            repEventClass.DataBind();
        }
        // The dropdowns are bound whenever an event type was found, even if it has no classes and
        // the repeater is left unbound.
        BindEventClassDropDown();
    }

    /// <summary>
    /// Pairs each class of the type with its class type for the repeater; a null type or a null
    /// class collection gives an empty list rather than null.
    /// </summary>
    List<EventClassWithType> CreateClassList(tblEventType eventType)
    {
        if (eventType != null && eventType.tblEventClass != null)
            return
                eventType.tblEventClass.Select(eventClass => new EventClassWithType
                {
                    EventClass = eventClass,
                    EventClassType = eventClass.tblEventClassType
                }).ToList();
        return new List<EventClassWithType>();
    }

    /// <summary>
    /// List for the repeater's per-row dropdowns: active types minus any entry already named "-- Ta
    /// bort --", followed by a single synthetic entry with id -1. FindAll returns a new list, so
    /// appending does not change the EventClassTypes cache.
    /// </summary>
    public List<tblEventClassType> EventClassTypesForRepeater
    {
        get
        {
            if (_eventClassTypesForRepeater == null)
            {
                _eventClassTypesForRepeater = EventClassTypes.FindAll(e => e.name != "-- Ta bort --");
                _eventClassTypesForRepeater.Add(new tblEventClassType() { id = -1, name = "-- Ta bort --" });
            }

            return _eventClassTypesForRepeater;
        }
        set { _eventClassTypesForRepeater = value; }
    }

    /// <summary>
    /// Lazily loaded list of active class types; the setter lets the cache be replaced before
    /// binding.
    /// </summary>
    public List<tblEventClassType> EventClassTypes
    {
        get
        {
            if (_eventClassTypes == null)
                _eventClassTypes = sm.ListAllActiveEventTypeClass();
            return _eventClassTypes;
        }
        set { _eventClassTypes = value; }
    }

    /// <summary>
    /// Formats with the invariant culture so the markup always gets a dot decimal separator, e.g.
    /// 1.5, whatever the server culture.
    /// </summary>
    public string Factor(double factor)
    {
        return factor.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Returns "disabled" unless Overtime.HasFactor accepts the class id, and "" if it does.
    /// </summary>
    public string HasFactor(int timeClassId)
    {
        string factor = "disabled";
        if (Overtime.HasFactor(timeClassId.ToString()))
            factor = "";
        return factor;
    }

    /// <summary>
    /// Each of the three extra-row dropdowns gets the same layout: the active types, then a "-- Ta
    /// bort --" item with value -1 at the end, then a disabled placeholder with an empty value
    /// inserted at index 0 and preselected. Both the empty and the -1 values are skipped when the
    /// form is parsed on save.
    /// </summary>
    protected void BindEventClassDropDown()
    {
        ddlEventClassTypeExtraRow1.DataTextField = "name";
        ddlEventClassTypeExtraRow1.DataValueField = "id";
        ddlEventClassTypeExtraRow1.DataSource = EventClassTypes;
        ddlEventClassTypeExtraRow1.DataBind();

        ddlEventClassTypeExtraRow1.Items.Add(new ListItem("-- Ta bort --", "-1"));
        ddlEventClassTypeExtraRow1.Items.Insert(0, new ListItem("-- Välj en klassificering --", ""));
        ddlEventClassTypeExtraRow1.Items[0].Attributes.Add("disabled", "disabled");
        ddlEventClassTypeExtraRow1.SelectedIndex = 0;

        ddlEventClassTypeExtraRow2.DataTextField = "name";
        ddlEventClassTypeExtraRow2.DataValueField = "id";
        ddlEventClassTypeExtraRow2.DataSource = EventClassTypes;
        ddlEventClassTypeExtraRow2.DataBind();

        ddlEventClassTypeExtraRow2.Items.Add(new ListItem("-- Ta bort --", "-1"));
        ddlEventClassTypeExtraRow2.Items.Insert(0, new ListItem("-- Välj en klassificering --", ""));
        ddlEventClassTypeExtraRow2.Items[0].Attributes.Add("disabled", "disabled");
        ddlEventClassTypeExtraRow2.SelectedIndex = 0;

        ddlEventClassTypeExtraRow3.DataTextField = "name";
        ddlEventClassTypeExtraRow3.DataValueField = "id";
        ddlEventClassTypeExtraRow3.DataSource = EventClassTypes;
        ddlEventClassTypeExtraRow3.DataBind();

        ddlEventClassTypeExtraRow3.Items.Add(new ListItem("-- Ta bort --", "-1"));
        ddlEventClassTypeExtraRow3.Items.Insert(0, new ListItem("-- Välj en klassificering --", ""));
        ddlEventClassTypeExtraRow3.Items[0].Attributes.Add("disabled", "disabled");
        ddlEventClassTypeExtraRow3.SelectedIndex = 0;
    }

    #region Create Event Class on Save

    /// <summary>
    /// Builds rows from posted form keys that start with the given prefix. The character at
    /// charIndex positions from the key's end must be a single digit, and it becomes the row id.
    /// For example, key "ddlEventClassTypeExtraRow2" with charIndex 1 gives row 2, so the start
    /// time is read from "tbTimeStartExtraRow2_hf". Rows whose selection is empty or -1 are
    /// skipped, and so is any row where the id, either time, the factor or the export flag fails to
    /// parse.
    /// </summary>
    public List<EventClassRow> GenerateEventClassListFromSavedOrExtraRows(string[] allFormKeys, string matchingPatternForDdl, int charIndex, string startRow, string endRow, string factorRow, string exportRow, string extraRowHf = "")
    {
        var requestedKeys = allFormKeys.Where(e => e.StartsWith(matchingPatternForDdl));
        var eventClassRows = new List<EventClassRow>();
        foreach (var eventClassDDLKeyName in requestedKeys)
        {
            var lastCharIndex = eventClassDDLKeyName.Length;

            // Only one character is read, so row ids can only be 0 through 9.
            var lastChar = eventClassDDLKeyName.Substring(lastCharIndex - charIndex, 1);

            int rowId;
            if (Int32.TryParse(lastChar, out rowId))
            {
                string[] eventClassSelectedValue = Request.Form.GetValues(eventClassDDLKeyName);
                if (eventClassSelectedValue != null)
                {
                    // Only the first posted value of each field is used.
                    var eventClassSelectedValues = eventClassSelectedValue[0];

                    if (!String.IsNullOrEmpty(eventClassSelectedValues) && eventClassSelectedValues != "-1")
                    {
                        var startTimeName = startRow + rowId + extraRowHf;
                        var endTimeName = endRow + rowId + extraRowHf;
                        var factorName = factorRow + rowId + extraRowHf;
                        var exportName = exportRow + rowId + extraRowHf;

                        string[] startTime = Request.Form.GetValues(startTimeName);
                        string[] endTime = Request.Form.GetValues(endTimeName);
                        string[] factor = Request.Form.GetValues(factorName);
                        string[] export = Request.Form.GetValues(exportName);
                        string startTimeCleaned = "";
                        string endTimeCleaned = "";
                        string factorCleaned = "";
                        string exportCleanded = "";

                        if (startTime != null && startTime.Length > 0)
                            startTimeCleaned = startTime[0];

                        if (endTime != null && endTime.Length > 0)
                            endTimeCleaned = endTime[0];

                        if (factor != null && factor.Any())
                        {
                            factorCleaned = factor[0];
                            // The dot becomes a comma, so "1.5" becomes "1,5", because
                            // Double.TryParse below uses the current culture.
                            if (factorCleaned.Contains("."))
                                factorCleaned = factorCleaned.Replace(".", ",");
                        }

                        if (export != null && export.Any())
                            exportCleanded = export[0];

                        int eventClassId;
                        TimeSpan newStart, newEnd;
                        Double factorResult;
                        Boolean exportResult;

                        // Boolean.TryParse accepts only "true" or "false" in any letter case, so a
                        // missing or empty export field drops the whole row.
                        if (Int32.TryParse(eventClassSelectedValues, out eventClassId) && TimeSpan.TryParse(startTimeCleaned, out newStart) && TimeSpan.TryParse(endTimeCleaned, out newEnd) && Double.TryParse(factorCleaned, out factorResult) && Boolean.TryParse(exportCleanded, out exportResult))
                        {
                            var eventClassRow = new EventClassRow {FkEventClassType =  eventClassId, EndTime = newEnd, StartTime = newStart, Factor = factorResult, Export = exportResult };
                            eventClassRows.Add(eventClassRow);
                        }
                    }
                }
            }
        }
        return eventClassRows;
    }

    /// <summary>
    /// Binding item for the repeater, pairing a class with its class type.
    /// </summary>
    private class EventClassWithType
    {
        public tblEventClass EventClass { get; set; }
        public tblEventClassType EventClassType { get; set; }
    }

    /// <summary>
    /// One parsed form row: the selected class type id, the time span, the factor and the export
    /// flag.
    /// </summary>
    public class EventClassRow
    {
        public int FkEventClassType { get; set; }
        public TimeSpan StartTime { get; set; }
        public TimeSpan EndTime { get; set; }
        public double Factor { get; set; }
        public Boolean Export { get; set; }
    }

    /// <summary>
    /// Combines the existing repeater rows, whose field names have "_hf" before the row id, with
    /// the three extra rows, whose names have "_hf" after it. Extra rows come first in the result.
    /// </summary>
    public List<EventClassRow> GenerateEventClassList()
    {
        var theFormKeys = Request.Form.AllKeys;
        var eventClassForm = new List<EventClassRow>();

        const string ddlClassType1 = "repEventClass$ctl0";
        const int charIndex1 = 28;
        const string startRow1 = "tbTimeStart_hf";
        const string endRow1 = "tbTimeEnd_hf";
        const string factorRow1 = "tbFactor_hf";
        const string exportRow1 = "cbExport_hf";

        var eventClassFormSaved = GenerateEventClassListFromSavedOrExtraRows(theFormKeys, ddlClassType1, charIndex1, startRow1, endRow1, factorRow1, exportRow1);


        //Extra ROWS
        var ddlClassTypeExtraRow = "ddlEventClassTypeExtraRow";
        const int charIndexExtra = 1;
        const string startRowExtra = "tbTimeStartExtraRow";
        const string endRowExtra = "tbTimeEndExtraRow";
        const string factorRowExtra = "tbFactorExtraRow";
        const string exportRowExtra = "cbExportExtraRow";
        string endExtraHf = "_hf";

        var eventClassFormExtra = GenerateEventClassListFromSavedOrExtraRows(theFormKeys, ddlClassTypeExtraRow, charIndexExtra, startRowExtra, endRowExtra, factorRowExtra, exportRowExtra, endExtraHf);

        
        if (eventClassFormExtra.Count > 0)
            eventClassForm.AddRange(eventClassFormExtra);
        if (eventClassFormSaved.Count > 0)
            eventClassForm.AddRange(eventClassFormSaved);

        return eventClassForm;
    }

    /// <summary>
    /// Returns false only if the custom event type cannot be created; failures on single rows are
    /// skipped without changing the result. The event is moved onto the new type before each class
    /// is created, and a row gets a class only when that move succeeds.
    /// </summary>
    public bool CreateEventClassesForEventType(string currentEventId)
    {
        var eventClassForm = GenerateEventClassList();

        var currentEvent = sm.RetrieveEventWithAllInfo(currentEventId);
        var newEventTypePkId = "";
        if (!CreateEventType(currentEvent.tblEventType, ref newEventTypePkId))
            return false;
        var rowCount = 0;
        // Counts created classes whose type id is not 5. Overtime for the event is removed only
        // when this equals rowCount, which is also true when the form has no rows (0 == 0).
        var rowWasReallyRemoved = 0;
        string oldEventTypePkId = "";
        foreach (var eventClassRow in eventClassForm)
        {
            rowCount++;

            if (sm.UpdateEventChangeEventType(currentEvent, newEventTypePkId, ref oldEventTypePkId))
            {
                ////Create eventclass
                var ec = sm.CreateEventClass(newEventTypePkId, eventClassRow.FkEventClassType, eventClassRow.StartTime, eventClassRow.EndTime, ((tblUsers)IxbeDex.CurrentUser.User).pkId, eventClassRow.Factor, eventClassRow.Export);

                if (ec != null)
                {
                    var eventType = currentEvent.tblEventType;
                    if (eventType != null && eventType.tblEventClass != null)
                    {

                        eventType.tblEventClass.FirstOrDefault();
                        // Overtime is created or updated for each new class when the event's
                        // loaded type has a class collection.
                        Overtime.CreateOrUpdateOvertime(currentEvent.FkUserId, currentEventId, ec);
                    }

                    if (eventClassRow.FkEventClassType != 5)
                        rowWasReallyRemoved++;
                }
            }
        }
        //In case there is no class
        if (!eventClassForm.Any())
        {
            bool eventChangedEventType = sm.UpdateEventChangeEventType(currentEvent, newEventTypePkId, ref oldEventTypePkId);
        }
        if (rowCount == rowWasReallyRemoved)
            Overtime.RemoveOvertimeByEvent(currentEvent.FkUserId, currentEventId);
        return true;
    }

    /// <summary>
    /// Marks the passed type as custom in place and asks SchemaManager to create it for the same
    /// company; the new type's id comes back through newEventTypePkId.
    /// </summary>
    public bool CreateEventType(tblEventType oldEventType, ref string newEventTypePkId)
    {
        oldEventType.IsCustom = true;

        if (sm.CreateEventType(oldEventType, oldEventType.FkCompanyId, ref newEventTypePkId))
            return true;
        return false;
    }

    #endregion

    protected void saveBtn_OnClick(object sender, EventArgs e)
    {
        // Runs the logged-out check with a path one level up before any data is written.
        GlobalFunctions.AjaxUserLoggedOutMessage("../");

        
        string eventId = hfEventId.Value;
        if (!String.IsNullOrWhiteSpace(eventId))
            CreateEventClassesForEventType(eventId);
    }
}
