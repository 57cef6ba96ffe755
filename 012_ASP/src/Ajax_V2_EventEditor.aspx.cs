/*
 * Renders an editor for one scheduled event. Page_Load reads the query string, and when an event
 * id is given, LoadEvent fetches the event with its type and copies its times, name, color, break,
 * alias and customer comments into public fields and server controls that the markup reads.
 * Several fields hold CSS display values ("block"/"none") or text the markup emits as is, so their
 * defaults decide what an empty editor shows. Helpers called from the markup build HTML option
 * lists for hour classifications and for customers, projects and activities. The nested info class
 * supplies read-only history text about the loaded event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using Ixnerix.BusinessLogic;
using Ixnerix.BusinessLogic.Administration;
using Ixnerix.BusinessLogic.TimeReport;
using Ixnerix.Common;
using Ixnerix.DataAccessLayer;
using System.Globalization;
using MELVALIN.Site;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web.Profile;
using System.Web;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;

public partial class Ajax_V2_EventEditor : System.Web.UI.Page
{
    private readonly SchemaManager sm = SchemaManager.Instance;
    private readonly UserManger um = new UserManger();

    /// <summary>
    /// Filled once by GetCustomerList; a non-null value makes later calls to that method return
    /// null instead of rebuilding the options.
    /// </summary>
    public List<ComboBoxList> Clist; 

    /// <summary>
    /// Shared by every page instance and request, so RandomNumber serialises access through
    /// SyncLock because System.Random is not thread-safe.
    /// </summary>
    private static readonly Random Random = new Random();
    private static readonly object SyncLock = new object();

    // Event
    public tblEvent CEvent;
    /// <summary>
    /// Created only when LoadEvent finds an event with a type; it stays null otherwise.
    /// </summary>
    public EventEditorAdvancedInfo AdvEventInfo;

    public string SelBgImage = "bgE0.png";
    /// <summary>
    /// Each new page instance starts with a random six-digit color, which LoadEvent replaces with
    /// the event type's stored color.
    /// </summary>
    public string TbColor = RandomRgb();
        
    public string TimeUnit = "0";
    public string TimeHours = "0:00";
    public string TbBreakInMinutes = "0";
    public string EventId = "";

    public string TbBreakStart = "00:00";
    public string CbAbsenceValue = "0";
    public int IsWholeEvent = 1;
    public int DivAbsenceVisable = 1;
    public string AccountableId = "";

    public string CanSaveDisplay = "block";
    public string NoEditBool = "false";
    public string EId = "";
    public string LblCustComments = "";

    public string hasOriginalEvent = "none";
    public string hasQueue = "none";

    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return this.Context.Profile as DefaultProfile;
        }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance as ASP.global_asax;
        }
    }

    public static int RandomNumber(int min, int max)
    {
        // Without the lock, concurrent requests calling Next on the shared Random could corrupt
        // its internal state.
        lock (SyncLock)
        { // synchronize
            return Random.Next(min, max);
        }

    }

    /// <summary>
    /// Builds a six-character hex-like string from six values drawn in 0..14, since the upper bound
    /// of Next is exclusive.
    /// </summary>
    public static string RandomRgb()
    {
        string color = "";
        var rgb = new int[] { RandomNumber(0, 15), RandomNumber(0, 15), RandomNumber(0, 15), RandomNumber(0, 15), RandomNumber(0, 15), RandomNumber(0, 15) };

        foreach (int c in rgb)
        {
            // Values 10..14 become letters via the ASCII code (c - 9) + 96; for example, 10 gives
            // 97 ('a') and 14 gives 101 ('e'). Values 0..9 are written as digits.
            if (c > 9)
                color += System.Text.Encoding.ASCII.GetString(new byte[] { Byte.Parse(string.Format("{0}", (c - 9) + 96)) });
            else
                color += string.Format("{0}", c);
        }
        return color;
    }

    /// <summary>
    /// Holds the name already HTML-attribute-encoded, so the getter returns encoded text that the
    /// markup can place inside an attribute without encoding it again.
    /// </summary>
    private string _tbName = "";
    public string TbName
    {
        get
        {
            return _tbName;
        }
        set
        {
            _tbName = HttpUtility.HtmlAttributeEncode(value);
        }
    }

    private string _tbAlias = "";
    public string TbAlias
    {
        get
        {
            return _tbAlias;
        }
        set
        {
            _tbAlias = HttpUtility.HtmlAttributeEncode(value);
        }
    }

    /// <summary>
    /// The id argument is not used. Invariant culture keeps '.' as the decimal separator whatever
    /// the server culture is, so 1.5 always renders as "1.5".
    /// </summary>
    public string Factor(string id, double factor)
    {
        return factor.ToString(CultureInfo.InvariantCulture);
    }

    public String Export(bool export)
    {
        return export ? "checked" : "";
    }

    /// <summary>
    /// Returns a CSS display value: "none" hides the time picker only for id 13, and every other id
    /// shows it inline.
    /// </summary>
    public String DisplayTimepicker(int id)
    {
        return id == 13 ? "none" : "inline";
    }

    public String UsesFactor(bool factor)
    {
        return factor ? "inline" : "none";
    }

    #region Page_Load
    protected void Page_Load(object sender, EventArgs e)
    {
        // The accountable section follows a company-wide setting. The remove option starts hidden,
        // and LoadEvent may show it again.
        this.phAccountable.Visible = IxbeDex.CurrentCompany.DisplayCustomerRegister;
        phOptionRemove.Visible = false;
        // letar upp eventuellt event att visa
        string event1 = Request.QueryString["e"];
        EId = Request.QueryString["e"]; 

        string noSave = Request.QueryString["noSave"];

        string hideComp = Request.QueryString["hideComp"];

        // An empty value or "-1" means no existing event, so nothing is loaded and the
        // placeholders keep their markup defaults.
        if (!string.IsNullOrEmpty(event1) && event1 != "-1")
            LoadEvent(event1);

        // Any non-empty noSave value hides the save control through a CSS display value.
        if (!string.IsNullOrEmpty(noSave))
            CanSaveDisplay = "none";

        if (!string.IsNullOrEmpty(hideComp))
            phCompetenceTab.Visible = false;
    }

    private void LoadEvent(string eid)
    {
        // The guard is repeated here, so CEvent stays null for an empty id and the else branch
        // below shows the "no existing event" placeholders.
        if (!string.IsNullOrEmpty(eid))
            CEvent = sm.RetrieveEventWithAllInfo(eid);

        if (CEvent != null && CEvent.tblEventType != null)
        {
            if (CEvent.tblEventType.tblEventClass != null)
            {
                // Hour classifications are bound in order of their start time.
                List<tblEventClass> eventClasses = CEvent.tblEventType.tblEventClass.OrderBy(e => e.StartTime).ToList();
                repEventClass.DataSource = eventClasses;
                repEventClass.DataBind();
            }

            if (!string.IsNullOrEmpty(CEvent.fkOriginalNeedEventId))
                hasOriginalEvent = "block";

            // The user lookup runs only when the queue is non-empty, because && short-circuits.
            // The queue marker shows only for events owned by the user named
            // "__StaffNeedsDynamicUser".
            if (sm.GetNeedEventQueue(CEvent.FkEventTypeId, CEvent.dateStart).Count > 0 && um.RetriveUser(CEvent.FkUserId, true).UserName == "__StaffNeedsDynamicUser")
                hasQueue = "block";

            phEditEventAdvanced.Visible = true;

            AdvEventInfo = new EventEditorAdvancedInfo
            {
                TheEvent = CEvent
            };

            // Any absence linked to the event sets the flag that the markup reads as "no editing".
            if (CEvent.tblEventAbsence != null && CEvent.tblEventAbsence.Any())
                NoEditBool = "true";

            if (CEvent.Repeater != null)
            {
                // Repeating-event options appear only for repeater type ids above 4.
                if (CEvent.Repeater.FkSchemaRepeaterTypeId > 4)
                    phRepeatingEventOptions.Visible = true;

            }

            tblEventType evtype = CEvent.tblEventType;


            // TimeStart and TimeEnd are TimeSpans formatted as hh:mm, and a missing value falls
            // back to "00:00".
            if (evtype.TimeStart != null)
                timePickerStart.Value = string.Format("{0:hh\\:mm}", evtype.TimeStart);
            else
                timePickerStart.Value = "00:00";

            if (evtype.TimeEnd != null)
                timePickerEnd.Value = string.Format("{0:hh\\:mm}", evtype.TimeEnd);
            else
                timePickerEnd.Value = "00:00";

            TbName = evtype.Name;
            TbColor = evtype.Color;


            SelBgImage = evtype.BgImage;
            TbBreakInMinutes = evtype.BreakInMinutes.ToString();

            if (evtype.BreakStartTime != null)
                tpBrakeStartTime.Value = string.Format("{0:hh\\:mm}", evtype.BreakStartTime.Value);
            else
            {
                // With no stored break start, the default is the midpoint of the start and end
                // ticks, with null treated as zero; for example, 08:00 and 16:00 give 12:00.
                tpBrakeStartTime.Value = string.Format("{0:hh\\:mm}", TimeSpan.FromTicks((evtype.TimeStart.GetValueOrDefault().Ticks + evtype.TimeEnd.GetValueOrDefault().Ticks) / 2));

            }

            TbAlias = evtype.Alias;

            if (!string.IsNullOrWhiteSpace(evtype.CustomerCommentsForEveryOne))
            {
                LblCustComments = evtype.CustomerCommentsForEveryOne;
                plcCustommerComments.Visible = true;
            }

            // TimeUnit is a length in minutes; for example, 450 becomes a TimeSpan of 7:30 and
            // TimeHours "7:30".
            TimeUnit = evtype.TimeUnit.ToString(CultureInfo.InvariantCulture);
            TimeSpan calculateHours = new TimeSpan(0, evtype.TimeUnit, 0);
            TimeHours = string.Format("{0:h\\:mm}", calculateHours);

            // 1440 minutes is one whole day, and the h format shows only the hours component,
            // which would print "0:00", so the text is replaced with "24".
            if (evtype.TimeUnit == 1440)
                TimeHours = "24";

            EventId = eid;
            AccountableId = evtype.AccountableId;

            // Only an empty string hides the remove option; any other value shows it.
            if (AccountableId == "")
                phOptionRemove.Visible = false;
            else
                phOptionRemove.Visible = true;

            LoadEventCompetences(evtype.pkId);
        }
        else
        {
            phExistingEvent.Visible = false;
            phNoExistingEvent.Visible = true;
        }
    }

    /// <summary>
    /// Returns the repeater type id as invariant text only when the event has a repeater template
    /// and a repeater item id; otherwise it returns "".
    /// </summary>
    public string GetSchemaRepeaterTypeId()
    {
        if (CEvent != null && CEvent.tblSchemaRepeaterTemplate != null && !String.IsNullOrEmpty(CEvent.fkSchemaRepeaterItemId))
            return CEvent.tblSchemaRepeaterTemplate.FkSchemaRepeaterTypeId.ToString(CultureInfo.InvariantCulture);

        return "";
    }

    #region HTML/JS generation


    /// <summary>
    /// Builds one option per active hour classification type and marks the one whose id equals
    /// fkEventClassType as selected. Names are concatenated into the HTML as they are.
    /// </summary>
    public string GenerateOptionsFromEventClassTypeList(int fkEventClassType)
    {
        var options = "";

        // EventClassTypes loads the list from the schema manager on first use and reuses it for
        // every later select on the same page instance.
        foreach (tblEventClassType ect in EventClassTypes)
        {
            var selected = (fkEventClassType == ect.id) ? "selected='selected'" : "";
            options += "<option value='" + ect.id + "' " + selected + ">" + ect.name + "</option>";
        }

        return options;
    }

    public string GetEventClassSelect(int currentFkEventClassType)
    {
        var selectLabel = "";
        // An id below 1 (for example 0 or -1) means no classification is chosen, so the disabled
        // placeholder option is preselected.
        if (currentFkEventClassType < 1)
            selectLabel = "selected='selected'";

        var select = "";
        select += "<select class='tb selEventClass' style='padding:3px;width:200px;'>";
        select += "<option value='-1' disabled='disabled' " + selectLabel + "> -- Välj en timklassificering -- </option>";
        select += GenerateOptionsFromEventClassTypeList(currentFkEventClassType);
        // This trailing option also carries value -1, so the client cannot tell it apart from the
        // placeholder by value alone.
        select += "<option value='-1'> -- Ta bort när passet uppdateras -- </option>";
        select += "</select>";

        return select;
    }

    #endregion

    /// <summary>
    /// Builds the customer/project/activity option list on the first call only and caches the
    /// entries in Clist. Values are prefixed "A_", "P_" or "C_" so the receiver can tell the kind
    /// from the id, and a second call returns null.
    /// </summary>
    public String GetCustomerList()
    {
        var cOptions = "";

        if (Clist == null)
        {
            Clist = new List<ComboBoxList>();

            // Only activities whose project and customer are both active are kept, and the same
            // rule applies to projects below.
            var activities = ProjectActivityManager.Instance.ListAllByCompanyId(IxbeDex.CurrentUser.CompanyId)
                .OrderBy(c => c.tblProject.tblCustomer.customerName).ThenBy(c => c.tblProject.projectName).Where(
                    c => c.tblProject.active && c.tblProject.tblCustomer.active)
                .ToList();

            var projects = ProjectManager.Instance.ListAllProjectsByCompanyId(IxbeDex.CurrentUser.CompanyId)
                .OrderBy(c => c.tblCustomer.customerName).ThenBy(c => c.projectName).Where(
                    c => c.active && c.tblCustomer.active)
                .ToList();

            var customers = TimeReportManager.Instance.ListAllCustomersByCompanyId(IxbeDex.CurrentUser.CompanyId).Where(c => c.active).ToList();
            // With no active customers, no entries are added, and the result is the single
            // disabled "no projects" option.
            if (customers != null && customers.Any())
            {
                foreach (var activity in activities)
                    Clist.Add(new ComboBoxList()
                    {
                        CPA = "A_" + activity.pkId,
                        CPAName = HttpUtility.HtmlEncode(activity.tblProject.CustomerName) + " &raquo; " + HttpUtility.HtmlEncode(activity.tblProject.projectName) + " &raquo; " + HttpUtility.HtmlEncode(activity.activityName)
                    });

                foreach (var project in projects)
                    Clist.Add(new ComboBoxList()
                    {
                        CPA = "P_" + project.pkId,
                        CPAName = HttpUtility.HtmlEncode(project.CustomerName) + " &raquo; " + HttpUtility.HtmlEncode(project.projectName)
                    });

                foreach (var customer in customers)
                    Clist.Add(new ComboBoxList()
                    {
                        CPA = "C_" + customer.pkId,
                        CPAName = HttpUtility.HtmlEncode(customer.customerName)
                    });
            }
            else
                cOptions = "<option disabled=\"disabled\">Inga projekt</option>";

            // The final sort by display text replaces the earlier customer/project ordering, so
            // activities, projects and customers end up interleaved alphabetically.
            foreach (var item in Clist.OrderBy(e => e.CPAName))
                cOptions += "<option value=\"" + item.CPA + "\">" + item.CPAName + "</option>"; 

            return cOptions;
        }

        return null;
        }

    public bool IsAdmin()
    {
        // A missing user level counts as 0, which never matches.
        var level = IxbeDex.CurrentUser.User.UserLevel ?? 0;

        // Admin requires level 500 and membership in an internal employee group.
        if(level == 500 && IxbeDex.CurrentUser.User.tblEmployeeGroup.isInternal)
            return true;

        return false;
    }

    public bool IsSuperAdmin()
    {
        // Re-reads the current user from storage and checks only whether that user's employee
        // group is internal, with no level check.
        return EmployeeGroupDB.Instance.GetIsInternal(um.RetriveUser(IxbeDex.CurrentUser.User.pkId, true).FkEmployeeGroup);
    }

    /// <summary>
    /// Supplies display strings about the loaded event's history to the markup; each returns ""
    /// when there is nothing to show.
    /// </summary>
    public class EventEditorAdvancedInfo
    {
        public tblEvent TheEvent { get; set; }

        public string Creator
        {
            get
            {
                // Both the event and its creator must be present, and a missing one gives "".
                if (TheEvent != null)
                    if (TheEvent.tblUsersCreateBy != null)
                        return TheEvent.tblUsersCreateBy.FullName;
                return "";
            }
        }

        public string OriginalStart
        {
            get
            {
                if (TheEvent != null)
                    return TheEvent.OriginalWorkStartDateTime.ToString();

                return "";
            }
        }

        public string OriginalEnd
        {
            get
            {
                if (TheEvent != null)
                    return TheEvent.OriginalWorkEndDateTime.ToString();

                return "";
            }
        }

        public string CurrentStart
        {
            get
            {
                if (TheEvent != null)
                    return TheEvent.WorkStartDateTime.ToString();

                return "";
            }
        }

        public string CurrentEnd
        {
            get
            {
                if (TheEvent != null)
                    return TheEvent.WorkEndDateTime.ToString();

                return "";
            }
        }

        /// <summary>
        /// Dereferences TheEvent without a null check, so it requires TheEvent to be set, as
        /// LoadEvent does.
        /// </summary>
        public string RepeatingEventType
        {
            get
            {
                if (TheEvent.Repeater != null)
                    return "Rullning av typen: " + Constants.SchemaRepeaterTypeFromIntToString(TheEvent.Repeater.FkSchemaRepeaterTypeId);

                return "";
            }
        }

        public string RepeatingEventName
        {
            get
            {
                if (TheEvent.Repeater != null && !string.IsNullOrEmpty(TheEvent.Repeater.Name))
                    return TheEvent.Repeater.Name;

                return "";
            }
        }

        public string RepeatingEventAlias
        {
            get
            {
                if (TheEvent.Repeater != null && !String.IsNullOrEmpty(TheEvent.Repeater.Alias))
                    return TheEvent.Repeater.Alias;

                return "";
            }
        }

        public string EventCreateDate
        {
            get
            {
                if (TheEvent != null)
                    return TheEvent.CreateDate.ToString();

                return "";
            }
        }

        /// <summary>
        /// Loads the company's events in the same date range and finds the one whose
        /// fkOriginalNeedEventId points at this event. The name of that event's user is the person
        /// the need was given to.
        /// </summary>
        public string NeedGivenTo
        {
            get
            {
                if (TheEvent != null)
                {

                    var queue = SchemaManager.Instance.GetEventFromDateIdAndCompany(TheEvent.dateStart, TheEvent.dateEnd, TheEvent.FKCompanyId);

                    var queueEvent = queue.FirstOrDefault(e => e.fkOriginalNeedEventId == TheEvent.pkId);

                    if (queueEvent != null)
                        return queueEvent.tblUsers.FullName;
                }

                return "";
            }
        }

        public string HasBeenGiven
        {
            get
            {
                // Returns a CSS display value: "none" hides the section when nobody was given the
                // need. Each read repeats the storage query inside NeedGivenTo.
                if (String.IsNullOrEmpty(NeedGivenTo))
                    return "none";
                return "";
            }
        }

        public string NeedGivenToDate
        {
            get
            {
                if (TheEvent != null)
                {
                    // Repeats the same lookup as NeedGivenTo and returns the create date of the
                    // matching queue event instead of its user.
                    var queue = SchemaManager.Instance.GetEventFromDateIdAndCompany(TheEvent.dateStart, TheEvent.dateEnd, TheEvent.FKCompanyId);

                    var queueEvent = queue.FirstOrDefault(e => e.fkOriginalNeedEventId == TheEvent.pkId);

                    if (queueEvent != null)
                        return queueEvent.CreateDate.ToString();
                }

                return "";
            }
        }
    }

    /// <summary>
    /// Lazily loaded and cached per page instance; the setter lets callers supply the list and skip
    /// the query.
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

    private List<tblEventClassType> _eventClassTypes;

    private void LoadEventCompetences(string pkId)
    {
        try
        {
            List<tblEventTypeCompetence> eventCompetences = CompetenceManager.ListEventTypeCompetences(pkId);

            if (eventCompetences != null)
                this.ctrlCompetenceList.SelectedCompetencesIds = string.Join(",", eventCompetences.Where(l => l.requiresCompetence).Select(l => l.fkCompetenceId));

            // DataBind runs even when the competence list is null, so the control still renders
            // with whatever selection it had.
            this.ctrlCompetenceList.DataBind();
        }
        catch (Exception ex)
        {
            // Errors are logged with the event type id and not rethrown, so the rest of the editor
            // still renders.
            DBErrorLog.Log(IxbeDex.CurrentUser.User, "ctrlEditEventType", "LoadEventCompetences", ex, pkId);
        }
    }
    #endregion

}
