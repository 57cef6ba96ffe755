/*
 * Sets up the dialog for entering availability, unavailability, vacation or leave on a schedule.
 * Page_Load first resets the placeholders. It then picks a default name, colour and title from the
 * numeric "a" query value. When an "eid" value is present, LoadEvent overwrites those defaults
 * with the stored event's type. The public string fields hold the chosen values as text.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using Ixnerix.Common;
using IxbeDex;

public partial class Ajax_AvailableManager : System.Web.UI.Page
{
    /// <summary>
    /// Singleton instance that LoadEvent uses to fetch an event together with its event type.
    /// </summary>
    SchemaManager sm = SchemaManager.Instance;

    /// <summary>
    /// Classification id as text. It comes from the "a" value or from the loaded event's
    /// classification, and stays "0" when neither applies.
    /// </summary>
    public string tbStatus = "0";
    public string tbName = "";
    public string tbAlias = "";
    public string tbColor = "";
    public string timeUnit = "";
    public string eventId = "";
    public string tbBreakStart = "00:00"; // värde på breakpickern

    private string availableName = "Vill arbeta"; // initial text
    private string notAvailableName = "Vill ej arbeta"; // initial text

    public string dispTimePickers = "display:block"; //hanterar ledighets timepickerz

    private string availableColor = "00C000"; // färg enligt designen
    private string notAvailableColor = "FF4040"; // färg enligt designen

    public string onAllSchemasChecked = ""; // är den på allaschemas för företaget

    #region Eventhandlers
    protected void Page_Load(object sender, EventArgs e)
    {
        // View state is off, so placeholder visibility and picker values are set afresh from the
        // query string on every request.
        this.EnableViewState = false;

        // An expiry one day in the past, combined with NoCache, keeps browsers and proxies from
        // reusing an old copy of the dialog.
        Response.Cache.SetExpires(DateTime.Now.AddDays(-1));
        Response.Cache.SetCacheability(HttpCacheability.NoCache);

        // Defaults are time pickers shown and the vacation and availability-check sections hidden;
        // the switch below and LoadEvent may change these.
        phHoliday.Visible = false;
        phTimes.Visible = true;
        phAvaCheck.Visible = false;


        if (CurrentCompany.GetCompany().defaultAbsenceOnAllSchemas)
            onAllSchemasChecked = "checked='checked'";
        else
            onAllSchemasChecked = "";

        
        // This local shadows the eventId field, which is only filled in case 4 or by LoadEvent.
        string eventId = Request.QueryString["eid"];

        if (!String.IsNullOrEmpty(Request.QueryString["a"]))
        {
            // Int32.Parse throws on a non-numeric value, and any number other than 8, 7, 6 or 4
            // changes only the title.
            int type = Int32.Parse(Request.QueryString["a"]);

            switch (type)
            {
                // tillgänglighet
                case 8:
                    tbName = availableName;
                    tbColor = availableColor;
                    ctrlColorPicker1.Value = "#" + availableColor;
                    CtrlDialogFrame1.DialogTitle = "Ange när du kan arbeta";
                    tbStatus = type.ToString();
                    break;
                // Otillgänglighet
                case 7:
                    tbName = notAvailableName;
                    tbColor = notAvailableColor;
                    ctrlColorPicker1.Value = "#" + notAvailableColor;
                    CtrlDialogFrame1.DialogTitle = "Ange när du inte kan arbeta";
                    tbStatus = type.ToString();
                    break;
                // Semester
                case 6:
                    tbName = "Semester";
                    tbColor = "FFCCFF";
                    ctrlColorPicker1.Value = "#FFCCFF";
                    CtrlDialogFrame1.DialogTitle = "Ange när du önskar semester";
                    tbStatus = type.ToString();

                    // Vacation swaps the time pickers for the vacation section, but LoadEvent
                    // hides that section again when it loads an event with classification 6.
                    phTimes.Visible = false;
                    phHoliday.Visible = true;
                    break;
                // Ledighet
                case 4:
                    tbName = "Ledig";
                    tbColor = "CCCCCC";
                    ctrlColorPicker1.Value = "#CCCCCC";
                    CtrlDialogFrame1.DialogTitle = "Hantera ledighet";
                    tbStatus = type.ToString();
                    phTimes.Visible = false;
                    dispTimePickers = "display:block";
                    phAvaCheck.Visible = true;
                    // Leave returns early, so LoadEvent never runs for type 4 and only the id is
                    // kept.
                    this.eventId = eventId;
                    return;
                default:
                    CtrlDialogFrame1.DialogTitle = "Ändra";
                    break;
            }
        }

        if (!String.IsNullOrEmpty(eventId))
        {
            LoadEvent(eventId);
        }
    }
    #endregion Eventhandlers

    #region method
    private void LoadEvent(string eid)
    {
        tblEvent ev = sm.RetriveEventWithEventType(eid);
        // When the event or its type is missing, the defaults set in Page_Load stay.
        if (ev != null && ev.tblEventType != null)
        {
            // Detta handhas av ctrl timepicker
            tblEventType evt = ev.tblEventType;
            // Times, name, colour and alias come from the event type rather than the event, and
            // the picker gets the stored colour with a '#' prefixed.
            timePickerStart.Value = evt.TimeStart.ToString();
            timePickerEnd.Value = evt.TimeEnd.ToString();
            tbName = evt.Name;
            tbColor = evt.Color;
            ctrlColorPicker1.Value = "#" + evt.Color;
            tbAlias = evt.Alias;
            this.eventId = eid;
            tbStatus = evt.tblEventTypeClassification.pkId.ToString();

            // Classification 6 hides both times and vacation sections, while other classifications
            // only hide the vacation section and leave phTimes as set earlier.
            if (evt.tblEventTypeClassification.pkId == 6)
            {
                phHoliday.Visible = false;
                phTimes.Visible = false;
            }
            else
            {
                phHoliday.Visible = false;
            }
        } 
    }
    #endregion method
}
