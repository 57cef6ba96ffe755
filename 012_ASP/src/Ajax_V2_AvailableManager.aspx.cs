/*
 * Prepares a form for entering or editing a scheduling wish or a leave entry from query-string
 * values. Page_Load reads the event id, the date and an optional numeric type code. The code picks
 * a preset name, color, title and status, and which placeholders show. For every code except 4, a
 * stored event named by the id then replaces those presets through LoadEvent. The results stay in
 * public string fields and control values for rendering.
 */
#region NameSpace
using System;
using System.Web.UI;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using MELVALIN;
using System.Transactions;
using System.Data.Common;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessObject;
using Ixnerix.MessageSystem;
using Ixnerix.Common;
using ClosedXML;
using System.Web.Security;
using System.Security.Cryptography;
using System.Web;
#endregion

public partial class Ajax_V2_AvailableManager : System.Web.UI.Page, IRequiresSessionState
{
    #region Controls
    protected Label lblTitle;
    protected ctrl_inner_ctrlTimePicker timePickerStart;
    protected ctrl_inner_ctrlTimePicker timePickerEnd;
    protected PlaceHolder phTimes;
    protected PlaceHolder phDates;
    #endregion

    #region Private Properties
    private SchemaManager sm = SchemaManager.Instance;
    private string availableName = "Vill arbeta";
    private string notAvailableName = "Vill ej arbeta";
    private string availableColor = "00C000";
    private string notAvailableColor = "FF4040";
    #endregion
    #region String and Integer propetys

    /// <summary>
    /// These are defaults used when no type code or event applies; Page_Load and LoadEvent
    /// overwrite them.
    /// </summary>
    public string tbStatus            = "0";
    public string tbName              = "";
    public string tbAlias             = "";
    public string tbColor             = "";
    public string tbDate              = "";
    public string tbEid               = "";
    public string tbFkEventTypeClassId= "0";
    public string timeUnit           = "";
    public string eventId            = "";
    public string dispTimePickers    = "display:block";

    #endregion

    #region Page_Load

    protected void Page_Load(object sender, System.EventArgs e)
    {
        // View state is off, and the response is marked as expired a day ago and not cacheable, so
        // each request gets fresh values rather than a cached copy.
        EnableViewState = false;
        Response.Cache.SetExpires(DateTime.Now.AddDays(-1));
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        phTimes.Visible = true;

        string eid  = Request.QueryString["eid"];
        string date = Request.QueryString["d"];

        tbDate = date;
        tbEid = eid;

        if (!string.IsNullOrEmpty(Request.QueryString["a"]))
        {
            // int.Parse throws on a non-numeric value, so a malformed code fails the request
            // instead of falling back to the defaults.
            int eType = int.Parse(Request.QueryString["a"].ToString());
            tbFkEventTypeClassId = eType.ToString();

            // Codes other than 8, 7, 6 and 4 match no case and leave the defaults in place.
            switch ( eType )
            {
                case 8:
                    tbName = availableName;
                    tbColor = availableColor;
                    lblTitle.Text = "Ange när du vill arbeta";
                    tbStatus = eType.ToString();
                    phDates.Visible = true;
                    phTimes.Visible = true;
                    break;

                case 7:
                    tbName = notAvailableName;
                    tbColor = notAvailableColor;
                    lblTitle.Text = "Ange när du inte vill arbeta";
                    tbStatus = eType.ToString();
                    phDates.Visible = true;
                    phTimes.Visible = true;
                    break;

                case 6:
                    tbName = "Semester";
                    tbColor = "FFCCFF";
                    lblTitle.Text = "Ange när du önskar semester.<br /> Det här är ingen giltig semesteransökan.";
                    tbStatus = eType.ToString();
                    phDates.Visible = true;
                    // Type 6 hides the time pickers so that only dates are asked for; LoadEvent
                    // applies the same rule to stored events classified as 6.
                    phTimes.Visible = false;
                    break;

                case 4:
                    tbName = "Ledig";
                    tbColor = "CCCCCC";
                    lblTitle.Text = "Hantera ledighet";
                    tbStatus = eType.ToString();
                    phTimes.Visible = false;
                    dispTimePickers = "display:block";
                    eventId = eid;
                    // Returning here skips LoadEvent, so for type 4 the event id is only passed on
                    // through eventId and no stored values are read.
                    return;
            }
        }

        if (!string.IsNullOrEmpty(eid))
        {
            // This runs after the switch, so values from a stored event replace any presets chosen
            // above.
            LoadEvent(eid);
        }
    }
    #endregion


    #region LoadEvent
    /// <summary>
    /// Loads the event with its type. It copies the type's start and end times into the pickers,
    /// and its name, color and alias, HTML-encoded, into the fields. Nothing changes when the event
    /// or its type is missing.
    /// </summary>
    private void LoadEvent(string eid)
    {
        tblEvent evt = sm.RetriveEventWithEventType(eid);
        if (evt != null && evt.tblEventType != null)
        {
            tblEventType et = evt.tblEventType;

            timePickerStart.Value = et.TimeStart.ToString();
            timePickerEnd.Value = et.TimeEnd.ToString();
            tbName = System.Web.HttpUtility.HtmlEncode(et.Name);
            tbColor = System.Web.HttpUtility.HtmlEncode(et.Color);
            tbAlias = System.Web.HttpUtility.HtmlEncode(et.Alias);
            eventId = eid;
            // The type must have a classification here, because its id becomes the status.
            tbStatus = et.tblEventTypeClassification.pkId.ToString();

            if (et.tblEventTypeClassification.pkId == 6) phTimes.Visible = false;
        }
    }
    #endregion
}
