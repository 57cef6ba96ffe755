/*
 * Drives an editor for schedule templates. Its mode (rolling, rolling-by-one or fixed) comes from
 * the requested page's file name, and the events being edited live in a per-mode session list
 * rather than going straight to the database. The embedded ctrlSchemaType11 grid raises add,
 * remove, move and swap events; these edit that session list and the ordered user ids in
 * CurrentState.SelectedUsers, and the grid reads the list back through LoadEvents when it renders.
 * CtrlTemplateCrudList1 raises add, select, rename, update and delete, which persist templates,
 * user mappings and events through SchemaManager. On save, OnCrudUpdate reconciles stored events
 * with the session list, rebuilds user order mappings and can roll the template out over its date
 * range. Postback arguments of the form command:value reach RaisePostBackEvent to reset a template
 * or change its start or end date.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Resources;
using System.Transactions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Security.Cryptography;
using System.Web.SessionState;
using Ixnerix.BusinessObject;
using Ixnerix.Common;
using static Ixnerix.Common.Constants;
using Ixnerix.DataAccessLayer;
using Ixnerix.MessageSystem;
using Ixnerix.BusinessLogic;
using System.Collections.Specialized;
using System.Web.SessionState;

using System.IO;

public class ctrl_schema_ctrlSchemaBuilder :
    System.Web.UI.UserControl, IPostBackEventHandler
{
    protected DropDownList ddlWeekViewType;
    protected TextBox tbName;
    protected CheckBox cbActive;
    protected ctrl_schema_ctrlSchemaType1 ctrlSchemaType11;
    /// <summary>
    /// Holds the id of the loaded template across postbacks. Update, delete, reset and the
    /// date-change commands read the template id from here rather than from their key argument.
    /// </summary>
    protected HiddenField hfSchemaRepId;
    protected PlaceHolder phRollOutResults;
    protected PlaceHolder phRollByOne;
    protected ctrl_templates_CtrlTemplateCrudList CtrlTemplateCrudList1;
    protected PlaceHolder phDisableDate;

    /// <summary>
    /// Typed view of Context.Profile; the cast throws if the profile is of another type.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)Context.Profile;
        }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)Context.ApplicationInstance;
        }
    }

    #region Properties

    /// <summary>
    /// In this code it is set only as a side effect of the SchemaType getter on
    /// rullande-schema.aspx. GetRollingSchemaClass therefore returns its class only after
    /// SchemaType has been read in the same request.
    /// </summary>
    public bool RollingUsers;

    /// <summary>
    /// Caches the mode for the life of this control instance, so the URL is parsed and the grid
    /// flags are set once per request.
    /// </summary>
    private Constants.SchemaRepeaterTypes? schemaType = null;
    public Constants.SchemaRepeaterTypes SchemaType
    {
        get
        {
            if (schemaType != null)
                return (Constants.SchemaRepeaterTypes)schemaType;
            else
            {
                // Lower-cases the URL and strips the query string before taking the file name. For
                // example "/x/Rullande-Schema.aspx?id=3" becomes "rullande-schema.aspx" and
                // selects ROLLING; an unknown file name falls back to ROLLING without the extra
                // grid buttons.
                string url = Request.RawUrl.ToLower();
                if (url.IndexOf("?") > -1) url = url.Substring(0, url.IndexOf("?"));
                switch (Path.GetFileName(url))
                {
                    case "rullande-schema.aspx":
                        schemaType = Constants.SchemaRepeaterTypes.ROLLING;
                        RollingUsers = true;
                        // Besides returning the mode, the getter changes the grid's display flags:
                        // the owner check decides whether user move and rolling-person controls
                        // are shown.
                        if (ctrlSchemaType11.IsOwnerSchema())
                        {
                          
                            ctrlSchemaType11.DisplayUserBtnUserMove = true;
                            ctrlSchemaType11.DisplayRollingPerson = true;
                        }
                        break;
                    case "rullande-1-pers.aspx":
                        this.phRollByOne.Visible = true;
                        schemaType = Constants.SchemaRepeaterTypes.ROLLINGBYONE;
                        // The return value is not used, so no user move or remove buttons are
                        // enabled in this mode.
                        ctrlSchemaType11.IsOwnerSchema();
                        break;
                    case "aterkomande-schema.aspx":
                        schemaType = Constants.SchemaRepeaterTypes.FIXED;
                        // Fixed templates get both the move and the remove user buttons when the
                        // owner check passes.
                        if (ctrlSchemaType11.IsOwnerSchema())
                        {    ctrlSchemaType11.DisplayUserBtnUserMove = true;
                             ctrlSchemaType11.DisplayUserBtnUserRemove = true;
                        }
                        break;
                    default:
                        schemaType = Constants.SchemaRepeaterTypes.ROLLING;
                        break;
                }
                return (Constants.SchemaRepeaterTypes)schemaType;
            }
        }
    }

    /// <summary>
    /// The session key is "EventList" plus the enum name, e.g. "EventListFIXED", so each mode keeps
    /// its own list per session. The getter creates an empty list when the key is missing, so
    /// assigning null or removing the key yields a fresh empty list on the next read.
    /// </summary>
    public List<tblEvent> EventList
    {
        get
        {
            if (Session["EventList" + SchemaType.ToString()] == null)
                Session["EventList" + SchemaType.ToString()] = new List<tblEvent>();
            return Session["EventList" + SchemaType.ToString()] as List<tblEvent>;
        }
        set
        {
            Session["EventList" + SchemaType.ToString()] = value;
        }
    }

    /// <summary>
    /// Templates of the selected station filtered to this page's mode;
    /// LoadSchemaRepeatersListFromDB refills it before each use.
    /// </summary>
    private List<tblSchemaRepeater> schemaRepeatersList;

    /// <summary>
    /// Id of the template picked in this request; GetCss compares against it to mark the selected
    /// item.
    /// </summary>
    private string selectedId = "";

    /// <summary>
    /// SchemaManager.Instance, through which every template, event and mapping read or write in
    /// this control goes.
    /// </summary>
    private SchemaManager sm = SchemaManager.Instance;

    private string selectedStation = "";
    public string SelectedStation
    {
        get
        {
            // Falls back to CurrentState.SelectedSchema and caches it; an empty result is read
            // again on each access.
            if (string.IsNullOrEmpty(selectedStation))
                selectedStation = CurrentState.SelectedSchema;

            return selectedStation;
        }
    }

    #endregion

    /// <summary>
    /// Appends a user id to CurrentState.SelectedUsers, creating the collection if needed. In
    /// ROLLINGBYONE mode duplicates are kept, because rows are positional and RemoveUser deletes by
    /// index. Other modes skip an id that is already present.
    /// </summary>
    public void AddUsers(string userId)
    {
        if (CurrentState.SelectedUsers == null) CurrentState.SelectedUsers = new StringCollection();
        StringCollection sUsers = CurrentState.SelectedUsers;
        if (SchemaType == Constants.SchemaRepeaterTypes.ROLLINGBYONE)
        {            
            sUsers.Add(userId);
        }
        else
        {
            if (!sUsers.Contains(userId))
                sUsers.Add(userId);
            CurrentState.SelectedUsers = sUsers;
        }
        CurrentState.SelectedUsers = sUsers;
       
    }

    ////////////////////////////////////////////////////////////////////////////
    // Page methods
    ////////////////////////////////////////////////////////////////////////////

    #region Page methods

    protected void Page_Load(object sender, EventArgs e)
    {       
        // Handlers are attached on every request, postbacks included, because delegate
        // subscriptions are not kept between requests and must exist before the postback event
        // phase that follows Load.
        CtrlTemplateCrudList1.OnCrudAdd += new ctrl_templates_CtrlTemplateCrudList.onCrudAdd(CtrlTemplateCrudList1_OnCrudAdd);
        CtrlTemplateCrudList1.OnCrudDelete += new ctrl_templates_CtrlTemplateCrudList.onCrudDelete(CtrlTemplateCrudList1_OnCrudDelete);
        CtrlTemplateCrudList1.OnCrudSelelectItem += new ctrl_templates_CtrlTemplateCrudList.onCrudSelelectItem(CtrlTemplateCrudList1_OnCrudSelelectItem);
        CtrlTemplateCrudList1.OnCrudUpdate += new ctrl_templates_CtrlTemplateCrudList.onCrudUpdate(CtrlTemplateCrudList1_OnCrudUpdate);
        CtrlTemplateCrudList1.OnCrudChangeName += new ctrl_templates_CtrlTemplateCrudList.onCrudChangeName(CtrlTemplateCrudList1_OnCrudChangeName);

        ctrlSchemaType11.MoveUser += ctrlSchemaType11_MoveUser;
        ctrlSchemaType11.RemoveUser += ctrlSchemaType11_RemoveUser;
        ctrlSchemaType11.ClearEventList += ctrlSchemaType11_ClearEventList;
        ctrlSchemaType11.AddEvent += ctrlSchemaType11_AddEvent;
        ctrlSchemaType11.MoveEvent += ctrlSchemaType11_MoveEvent;
        ctrlSchemaType11.RemoveEvent += ctrlSchemaType11_RemoveEvent;
        ctrlSchemaType11.SwapEvent += ctrlSchemaType11_SwapEvent;
        ctrlSchemaType11.LoadEvents += ctrlSchemaType11_LoadEvents;
        ctrlSchemaType11.SwapUser += ctrlSchemaType11_SwapUser;


        // Defaults the grid to the current week's Monday and hides features this editor does not
        // use. On postback, StartDate is overwritten below from CurrentState.
        ctrlSchemaType11.StartDate = GlobalFunctions.GetMondayFromDate(DateTime.Now);
        ctrlSchemaType11.DisplayRules = false;
        ctrlSchemaType11.DisplayAddUser = true;
        ctrlSchemaType11.DisplayJobRequest = false;
        ctrlSchemaType11.DisplayPrint = false;
        ctrlSchemaType11.DisplayComments = false;
        ctrlSchemaType11.DisplaySortUsers = false;
        ctrlSchemaType11.DisplayLiMoveEvent = false;
        ctrlSchemaType11.DisplayLiInfoEditEvent = false;
        ctrlSchemaType11.DisplayLiAbsenseEvent = false;
        ctrlSchemaType11.EnableShowAckTime = false;
        ctrlSchemaType11.IsAvaliabilityModeApplicable = false;

        // A first visit drops any selected users and event list left in the session by an earlier
        // visit, then fills the template list.
        if (!IsPostBack)
        {
            Session.Remove("SelectedUsers");
            Session.Remove("EventList" + SchemaType.ToString());
            // After the Remove above, the key holds null, so the next EventList read starts a new
            // empty list.
            EventList = null;
            LoadSchemaRepeatersList();
        }
        else
        {
            string schemaname = SchemaType.ToString();

            // Restores the grid's week and the public date strings from CurrentState, which keeps
            // them as yyyy-MM-dd text between postbacks. DateTime.Parse throws if the stored text
            // does not parse.
            if (CurrentState.CurrentRepeaterStartDate != null)
            {
                ctrlSchemaType11.StartDate = DateTime.Parse(CurrentState.CurrentRepeaterStartDate);

            }
            fromDate = CurrentState.CurrentRepeaterStartDate;
            toDate = CurrentState.CurrentRepeaterEndDate;
        }

    }

    /// <summary>
    /// Moves a user one place up or down in CurrentState.SelectedUsers. With [A, B, C], moving B up
    /// removes it and reinserts it at index 0, giving [B, A, C]; moving A up gives index -1 and
    /// nothing changes. IndexOf and Remove act on the first match, so only the first occurrence
    /// moves.
    /// </summary>
    void ctrlSchemaType11_MoveUser(string userId, bool moveUp)
    {
        // Without owner rights on the selected schema, only a permission error message is set.
        if (IxbeDex.CurrentUser.IsOwnerSchema(CurrentState.SelectedSchema))
        {
            if (CurrentState.SelectedUsers.Count > 0 && CurrentState.SelectedUsers.Contains(userId))
            {
                int swapRow = CurrentState.SelectedUsers.IndexOf(userId);
                if (moveUp)
                    swapRow--;
                else
                    swapRow++;
                if (swapRow > -1 && swapRow < CurrentState.SelectedUsers.Count)
                {
                    CurrentState.SelectedUsers.Remove(userId);
                    CurrentState.SelectedUsers.Insert(swapRow, userId);

                }
            }
        }
        else
            GlobalFunctions.SetErrorMessage("Du saknar behörighet för att ändra i detta schema.");
    }

    /// <summary>
    /// Removes the given events from the session list and drops the user from the selection.
    /// Nothing is written to the database here; OnCrudUpdate persists the change when the template
    /// is saved.
    /// </summary>
    void ctrlSchemaType11_RemoveUser(List<string> eventId, string userId, bool removeUpcomingEvents, int row)
    {
        if (IxbeDex.CurrentUser.IsOwnerSchema(CurrentState.SelectedSchema))
        {
            List<tblEvent> list = EventList.Where(x => eventId.Contains(x.pkId)).ToList();
            if (list.Count > 0)
            {
                foreach (var item in list)
                {
                    EventList.Remove(EventList.FirstOrDefault(x => x.pkId == item.pkId));
                }
            }

            // In ROLLINGBYONE mode rows are positional: events in rows after the removed one move
            // up one row (row 3 becomes 2), and the user entry is removed by index. This matters
            // when the same user fills several rows. RemoveAt throws if row is outside the
            // collection.
            if (SchemaType == Constants.SchemaRepeaterTypes.ROLLINGBYONE)
            {
                list = EventList.Where(x => x.row > row).ToList();
                foreach (var item in list)
                {
                    EventList.FirstOrDefault(x => x.pkId == item.pkId).row -= 1;                  

                }
                CurrentState.SelectedUsers.RemoveAt(row);
            }
            else


                if (CurrentState.SelectedUsers.Contains(userId))
                {
                    CurrentState.SelectedUsers.Remove(userId);
                }
        }
        else
            GlobalFunctions.SetErrorMessage("Du saknar behörighet för att ändra i detta schema.");

    }

    /// <summary>
    /// Reassigns the given session events to newUserId and updates the selected users. The old user
    /// is taken from the first matched event and is removed only when no session event still
    /// carries its id; the new user then takes its position. If the old user stays, oldUserPosition
    /// remains 0 and a newly added user is inserted at the top.
    /// </summary>
    void ctrlSchemaType11_SwapUser(List<string> eventId, string newUserId, bool removeOld, bool swapUpcomingEvents)
    {
        if (IxbeDex.CurrentUser.IsOwnerSchema(CurrentState.SelectedSchema))
        {
            List<tblEvent> list = EventList.Where(x => eventId.Contains(x.pkId)).ToList();
            if (list.Count > 0)
            {
                string oldUser = list.FirstOrDefault().FkUserId;
                foreach (var item in list)
                {
                    // Replaces the event's tblUsers with an object that holds only the new id.
                    EventList.FirstOrDefault(x => x.pkId == item.pkId).tblUsers = new tblUsers() { pkId = newUserId };
                }

                int oldUserPosition = 0;
                if (CurrentState.SelectedUsers.Contains(oldUser))
                {
                    if (EventList.Count(x => x.FkUserId == oldUser) == 0)
                    {
                        oldUserPosition = CurrentState.SelectedUsers.IndexOf(oldUser);
                        CurrentState.SelectedUsers.Remove(oldUser);
                    }
                }
                if (!CurrentState.SelectedUsers.Contains(newUserId))
                    CurrentState.SelectedUsers.Insert(oldUserPosition, newUserId);

            }

        }
        else
            GlobalFunctions.SetErrorMessage("Du saknar behörighet för att ändra i detta schema.");
    }

    /// <summary>
    /// Removing the key makes the next EventList read return a new empty list.
    /// </summary>
    void ctrlSchemaType11_ClearEventList()
    {
        Session.Remove("EventList" + SchemaType.ToString());
    }

    /// <summary>
    /// Renames a template by sending UpdateSchemaRepeater a new object. It carries only the key,
    /// the station, the name and start date from CurrentState, and the mode as repeating type.
    /// CurrentRepeaterStartDate must hold a parseable date or DateTime.Parse throws.
    /// </summary>
    void CtrlTemplateCrudList1_OnCrudChangeName(string key)
    {
        if (IxbeDex.CurrentUser.IsOwnerSchema(CurrentState.SelectedSchema))
        {
            if (CurrentState.CurrentNewCrudItemName.Length > 0)
            {
                //Update name and start time
                DateTime dateMonday = GlobalFunctions.GetMondayFromDate(DateTime.Now);
                DateTime dateMondayAsDateTime = DateTime.Parse(dateMonday.ToString("yyyy-MM-dd"));

                tblSchemaRepeater schemaRepeater = new tblSchemaRepeater();
                schemaRepeater.pkId = key;
                schemaRepeater.tblSchema = new tblSchema() { pkId = this.SelectedStation };
                schemaRepeater.Alias = "";
                schemaRepeater.Name = CurrentState.CurrentNewCrudItemName;
                schemaRepeater.StartDate = DateTime.Parse(CurrentState.CurrentRepeaterStartDate);
                schemaRepeater.tblSchemaRepeatingType = new tblSchemaRepeatingType() { pkId = (int)SchemaType };

                if (!sm.UpdateSchemaRepeater(schemaRepeater))
                {
                    GlobalFunctions.SetDefaultErrorMessage();
                    return;
                }
                CtrlTemplateCrudList1.LogAddSubject = "{0} har ändrat namn på schemat: " + schemaRepeater.Name;
                // Asks the list control to redirect after a successful rename; the log subject
                // keeps {0} as a format placeholder.
                CtrlTemplateCrudList1.UpdateSuccessDoRedirect = true;
            }
            else
            {
                GlobalFunctions.SetErrorMessage("Du måste ange ett namn, namnet kan inte vara tomt.");
                // Reloading the template after an error keeps the grid filled with the stored
                // data.
                LoadSchemaAndEvents(key);
            }

        }
        else
        {
            GlobalFunctions.SetErrorMessage("Du saknar behörighet för att ändra i detta schema.");
            LoadSchemaAndEvents(key);
        }
    }

    /// <summary>
    /// Maps the ordered ids in CurrentState.SelectedUsers to user records of the current company.
    /// Order is kept and ids not found are skipped; a repeated id in ROLLINGBYONE mode yields a
    /// repeated record. SelectedUsers must be non-null, as foreach over null throws.
    /// </summary>
    private List<tblUsers> GetSelectedUsersFromCurrentState()
    {
        List<tblUsers> selectedUsers = new List<tblUsers>();
        List<tblUsers> users = UserManager.Instance.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId);
        foreach (var uId in CurrentState.SelectedUsers)
        {
            tblUsers user = users.FirstOrDefault(x => x.pkId == uId);
            if (user != null)
                selectedUsers.Add(user);
        }
        return selectedUsers;
    }

    /// <summary>
    /// Saves the edited template. It validates name, users and dates, updates the repeater,
    /// reconciles stored events with the session EventList, rewrites user order mappings, creates
    /// new events and optionally rolls the template out. startDate and stopDate, when passed by
    /// RaisePostBackEvent, take priority over the "from" and "to" form fields. The grid is
    /// re-rendered at the end except after the early returns on bad dates.
    /// </summary>
    private void OnCrudUpdate(string key, DateTime? startDate, DateTime? stopDate)
    {
        if (IxbeDex.CurrentUser.IsOwnerSchema(CurrentState.SelectedSchema))
        {
            if (CurrentState.CurrentNewCrudItemName.Length > 0)
            {
                // With no selected users nothing is saved and no message is set.
                if (CurrentState.SelectedUsers != null && CurrentState.SelectedUsers.Count > 0)
                {
                    List<tblUsers> selectedUsers = GetSelectedUsersFromCurrentState();

                    List<tblSchemaRepeater> list = sm.GetSchemaRepeatersFromSchemaId(CurrentState.CurrentSchema.pkId);
                    // The template is looked up by the hidden field value, not by key.
                    tblSchemaRepeater schemaRepeater = list.FirstOrDefault(ss => ss.pkId == hfSchemaRepId.Value);

                    // Form dates are snapped with GetMondayFromDate, while dates passed in as
                    // parameters are used as given. A form field that fails to parse sets an error
                    // and stops before anything is saved.
                    if (startDate != null)
                    { schemaRepeater.StartDate = startDate; }
                    else if (!string.IsNullOrEmpty(Request.Form["from"]))
                    {
                        // This local fromDate hides the public fromDate field, so the field is not
                        // changed here; the same holds for toDate below.
                        DateTime fromDate = DateTime.Now;
                        if (DateTime.TryParse(Request.Form["from"], out fromDate))
                            schemaRepeater.StartDate = GlobalFunctions.GetMondayFromDate(fromDate);
                        else
                        {
                            GlobalFunctions.SetErrorMessage("Felaktigt startdatum.");
                            return;
                        }
                    }

                    if (stopDate != null)
                    { schemaRepeater.EndDate = stopDate; }
                    else if (!string.IsNullOrEmpty(Request.Form["to"]))
                    {
                        DateTime toDate = DateTime.Now;
                        if (DateTime.TryParse(Request.Form["to"], out toDate))
                            schemaRepeater.EndDate = GlobalFunctions.GetMondayFromDate(toDate);
                        else
                        {
                            GlobalFunctions.SetErrorMessage("Felaktigt slutdatum.");
                            return;
                        }
                    }

                    // The lifted comparison is false when either date is null, so a missing end
                    // date passes this check. EndDate must still be set by now, because it is cast
                    // to DateTime below.
                    if (schemaRepeater.StartDate > schemaRepeater.EndDate)
                    {
                        GlobalFunctions.SetErrorMessage("Startatum måste vara innan slutdatum.");
                        return;
                    }

                    // Stores both dates as yyyy-MM-dd text, which Page_Load parses back on the
                    // next postback.
                    CurrentState.CurrentRepeaterStartDate = ((DateTime)schemaRepeater.StartDate).ToString("yyyy-MM-dd");
                    CurrentState.CurrentRepeaterEndDate = ((DateTime)schemaRepeater.EndDate).ToString("yyyy-MM-dd");

                    schemaRepeater.tblSchema = new tblSchema() { pkId = this.SelectedStation };
                    schemaRepeater.Name = CurrentState.CurrentNewCrudItemName;

                    // Existing activations of the template are deleted before it is updated.
                    sm.DeleteSchemaRepeaterActivation(schemaRepeater.pkId);
                    schemaRepeater.tblSchemaRepeatingType = new tblSchemaRepeatingType() { pkId = (int)SchemaType };
                    if (sm.UpdateSchemaRepeater(schemaRepeater))
                    {
                        //Automatically set hf value for repeater to handle events in db using this Id
                        CtrlTemplateCrudList1.SetHfId = schemaRepeater.pkId;

                        // The template start is the week that all stored and new events are
                        // anchored to.
                        DateTime dateMonday = (DateTime)schemaRepeater.StartDate;
                        //Delete Events
                        List<tblEvent> eventList = sm.GetEventFromSchemaRepeaterId(schemaRepeater, dateMonday, IxbeDex.CurrentUser.CompanyId, (Constants.SchemaRepeaterTypes)schemaRepeater.tblSchemaRepeatingType.pkId, true);
                        if (eventList != null)
                        {
                            foreach (var item in eventList)
                            {
                                // A stored event missing from the session list was removed in the
                                // editor, so it and its upcoming occurrences are deleted. A stored
                                // event still present is moved into the start week with its
                                // weekday kept: with a weekday index of 2 it lands two days after
                                // StartDate, and its end is set equal to its start.
                                if (EventList.Where(x => x.pkId == item.pkId).FirstOrDefault() == null)
                                {
                                    sm.DeleteEvent(item);
                                    sm.DeleteAllUpcomingEventsFromSchemaRepeaterId(schemaRepeater.pkId, DateTime.Now, item.pkId);
                                }
                                else
                                {
                                    item.dateStart = ((DateTime)schemaRepeater.StartDate).AddDays(
                                        Ixnerix.Common.Util.GetDayIndexMondayZeroBased(item.dateStart.DayOfWeek));
                                    item.dateEnd = item.dateStart;
                                    sm.UpdateEvent(item);
                                }
                            }
                        }

                        //Delete all mappings and add again
                        foreach (tblUserSchemaRepeaterMapping item in schemaRepeater.tblUserSchemaRepeaterMapping)
                            sm.DeleteUserSchemaRepeaterMapping(item);

                        // Mappings are recreated with UserOrder 0 to n-1 in selected-user order,
                        // so three users get orders 0, 1 and 2.
                        int order;
                        for (order = 0; order < selectedUsers.Count; order++)
                        {
                            tblUserSchemaRepeaterMapping mapping = new tblUserSchemaRepeaterMapping();
                            mapping.tblSchemaRepeater = new tblSchemaRepeater { pkId = schemaRepeater.pkId };
                            mapping.tblUsers = new tblUsers() { pkId = selectedUsers.ElementAt(order).pkId };
                            mapping.UserOrder = order;
                            sm.CreateUserSchemaRepeaterMapping(mapping);
                        }

                        // New events are stored under the id from CurrentRepeaterUser rather than
                        // under the grid's user; the user's index goes into orderBy instead.
                        string anonMail = IxbeDex.CurrentCompany.CurrentRepeaterUser();
                        //Create new Events
                        string userCreatingTheSchema = ((tblUsers)IxbeDex.CurrentUser.User).pkId;
                        // Walks weekday indexes 0 to 6 and each selected user, handling events
                        // grouped by day and user. A session event whose user is not in the
                        // selection is not visited.
                        for (int dayIndex = 0; dayIndex < 7; dayIndex++)
                        {
                            for (int i = 0; i < selectedUsers.Count; i++)
                            {
                                string userid = selectedUsers.ElementAt(i).pkId;
                                //investigate which events exist of this type
                                var EventListIndex = EventList.Where(s => s.FkUserId == userid && Ixnerix.Common.Util.GetDayIndexMondayZeroBased(s.dateStart.DayOfWeek) == dayIndex).ToList();
                                foreach (var item in EventListIndex)
                                {
                                    if (item != null)
                                    {
                                        // Events absent from the stored list are new, since
                                        // AddEvent gives them fresh GUIDs. Before CreateEvent they
                                        // get the template, station, creator, start-week date, the
                                        // mode name as Subject and the user index as orderBy.
                                        // Stored events only get orderBy refreshed, except in
                                        // ROLLINGBYONE mode, where it is left as stored.
                                        if (eventList == null || !eventList.Exists(t => t.pkId == item.pkId))
                                        {
                                            string uId = item.FkUserId;

                                            item.tblUsers = new tblUsers() { pkId = anonMail };
                                            item.tblSchemaRepeaterTemplate = new tblSchemaRepeater() { pkId = schemaRepeater.pkId };
                                            item.tblSchema = new tblSchema() { pkId = this.SelectedStation };
                                            item.tblUsersCreateBy = new tblUsers() { pkId = userCreatingTheSchema };
                                            item.dateStart = dateMonday.AddDays(
                                                Ixnerix.Common.Util.GetDayIndexMondayZeroBased(item.dateStart.DayOfWeek));
                                            item.dateEnd = item.dateStart;
                                            item.Subject = SchemaType.ToString();
                                            item.orderBy = i;

                                            string error = "";
                                            // Each create appends a success message or a
                                            // mode-specific failure message; a failure does not
                                            // stop the loop.
                                            if (sm.CreateEvent(item, ref error, false))
                                                GlobalFunctions.AppendSuccessMessage("Pass " + item.dateStart.ToShortDateString() + " skapades");
                                            else
                                            {
                                                if (SchemaType == Constants.SchemaRepeaterTypes.FIXED) GlobalFunctions.AppendExceptionErrorMessage(GlobalEnums.SystemEvents.CREATE_FIXED_EVENT);
                                                else GlobalFunctions.AppendExceptionErrorMessage(GlobalEnums.SystemEvents.CREATE_ROLLING_EVENT);
                                            }
                                        }
                                        else
                                        {

                                            if (SchemaType != Constants.SchemaRepeaterTypes.ROLLINGBYONE)
                                            {
                                                item.orderBy = i;
                                                sm.UpdateEventOrderBy(item);
                                            }
                                        }
                                    }

                                }

                            }
                        }

                        // Rollout is skipped when the reset command has cleared rollOutSchema.
                        // Results are turned into rollOutInfoString, and phRollOutResults is shown
                        // when any lines come back.
                        if (rollOutSchema)
                        {
                            List<string[]> rollOutList = RollOutSchemaRepeater(schemaRepeater, dateMonday);
                            if (rollOutList.Count > 0)
                            {
                                CreateHtmlForOutPutFromDoubleBookingText(rollOutList);
                                phRollOutResults.Visible = true;
                            }
                        }
                        CtrlTemplateCrudList1.LogAddSubject = "{0} har skapat/uppdaterat fasta schemat: " + schemaRepeater.Name;
                        CtrlTemplateCrudList1.UpdateSuccessDoRedirect = false;
                    }
                    else
                        GlobalFunctions.AppendDefaultErrorMessage();
                }
            }
            else
                GlobalFunctions.AppendErrorMessage("Måste ange ett namn på schemat.");
        }
        else
            GlobalFunctions.SetErrorMessage("Du saknar behörighet för att ändra i detta schema.");

        ctrlSchemaType11.RenderEvents();
    }

    /// <summary>
    /// HTML list items built from rollout feedback; empty until a rollout returns results.
    /// </summary>
    public string rollOutInfoString = "";

    /// <summary>
    /// Each entry is [text, flag]: flag "true" produces an li with class fail, and any other value
    /// produces class success.
    /// </summary>
    private void CreateHtmlForOutPutFromDoubleBookingText(List<string[]> resultList)
    {
        string output = "";
        foreach (string[] item in resultList)
        {
            if (item[1] == "true")
                output += "<li class='fail'>" + item[0] + "</li>";
            else
                output += "<li class='success'>" + item[0] + "</li>";
        }
        rollOutInfoString = output;
    }

    /// <summary>
    /// Starts as true on each request; RaisePostBackEvent sets it before calling the update path.
    /// </summary>
    public bool rollOutSchema = true;
    /// <summary>
    /// Rolls the template out from a chosen Monday to its EndDate and returns the feedback lines.
    /// The start is dateMonday when that is later than a week ago, so a template starting next week
    /// rolls out from its own start; otherwise it is the current week's Monday, and earlier weeks
    /// are not regenerated. EndDate must be non-null for the cast, and an empty list is returned
    /// when the station's schema is not found.
    /// </summary>
    private List<string[]> RollOutSchemaRepeater(tblSchemaRepeater schemaRepeater, DateTime dateMonday)
    {
        List<string[]> rollOutResultString = new List<string[]>();
        DateTime lastWeekTojudge;
        if (DateTime.Now.AddDays(-7).Date < dateMonday)
            lastWeekTojudge = dateMonday;
        else
            lastWeekTojudge = GlobalFunctions.GetMondayFromDate(DateTime.Now).Date;

        tblSchema tblSchema = sm.GetSchema(this.SelectedStation);
        if (tblSchema != null)
            rollOutResultString = sm.CreateRepeatingEventsWithFeedbackForSchemaRepeaterAndDateRange(lastWeekTojudge, (DateTime)schemaRepeater.EndDate, schemaRepeater, tblSchema, IxbeDex.CurrentUser.CompanyId);

        return rollOutResultString;
    }

    /// <summary>
    /// Update from the list control, with the dates taken from the posted form.
    /// </summary>
    void CtrlTemplateCrudList1_OnCrudUpdate(string key)
    {
        OnCrudUpdate(key, null, null);
    }

    /// <summary>
    /// Removes the "SelectedUsers" session entry and the event list before loading. Key "-1"
    /// redirects to the same page: Path.ChangeExtension replaces everything after the last dot, so
    /// "/s/rullande-schema.aspx?id=7" becomes "/s/rullande-schema.aspx" and the query string is
    /// dropped.
    /// </summary>
    void CtrlTemplateCrudList1_OnCrudSelelectItem(string key)
    {
        Session.Remove("SelectedUsers");
        EventList = null;

        selectedId = key;
        hfSchemaRepId.Value = selectedId;
        if (key == "-1")
        {

            Response.Redirect(Path.ChangeExtension(Request.RawUrl, "aspx"));
        }
        else
        {
            LoadSchemaAndEvents(selectedId);
        }
    }

    /// <summary>
    /// Deletes the events listed in the session, then the template and its upcoming events from
    /// this week's Monday. The template id comes from the hidden field, not from key, and the page
    /// redirects whether or not the delete succeeded.
    /// </summary>
    void CtrlTemplateCrudList1_OnCrudDelete(string key)
    {
        if (IxbeDex.CurrentUser.IsOwnerSchema(CurrentState.SelectedSchema))
        {
            tblSchemaRepeater rep = new tblSchemaRepeater();
            rep.pkId = hfSchemaRepId.Value;
            rep.tblSchema = new tblSchema() { pkId = this.SelectedStation };
            rep.tblSchemaRepeatingType = new tblSchemaRepeatingType() { pkId = (int)SchemaType };

            //Delete in grid 
            foreach (var item in EventList)
                sm.DeleteEvent(item);


            //Delete in db
            DateTime dateMonday = GlobalFunctions.GetMondayFromDate(DateTime.Now);
            // Formatting to yyyy-MM-dd and parsing back drops the time of day, leaving midnight of
            // that Monday.
            DateTime dateMondayAsDateTime = DateTime.Parse(dateMonday.ToString("yyyy-MM-dd"));

            if (sm.DeleteSchemaRepeaterAndAllUpcomingEvents(rep, dateMondayAsDateTime))
            {
                CtrlTemplateCrudList1.LogDeleteSubject = "{0} har tagit bort schema(rullande eller fast) " + rep.pkId;
                CtrlTemplateCrudList1.UpdateSuccessDoRedirect = true;
            }
            else GlobalFunctions.SetDefaultErrorMessage();

            Response.Redirect(Path.ChangeExtension(Request.RawUrl, "aspx"));
        }
        else
        {
            GlobalFunctions.SetErrorMessage("Du saknar behörighet för att ändra i detta schema.");

        }
    }

    /// <summary>
    /// Creates a template named from CurrentState.CurrentNewCrudItemName, starting on this week's
    /// Monday. On success the page redirects with s=1 and the returned message as sk, so
    /// ".../rullande-schema.aspx" becomes ".../rullande-schema.aspx?s=1&amp;sk=..."; on failure it
    /// redirects with s=2, the URL-encoded name and the unique-key error message.
    /// </summary>
    void CtrlTemplateCrudList1_OnCrudAdd()
    {
        if (IxbeDex.CurrentUser.IsOwnerSchema(CurrentState.SelectedSchema))
        {
            DateTime dateMonday = GlobalFunctions.GetMondayFromDate(DateTime.Now);
            DateTime dateMondayAsDateTime = DateTime.Parse(dateMonday.ToString("yyyy-MM-dd"));
            tblSchemaRepeater tblSchemaRepeater = new tblSchemaRepeater();
            tblSchemaRepeater.tblSchema = new tblSchema() { pkId = this.SelectedStation };
            tblSchemaRepeater.Alias = "";
            tblSchemaRepeater.Name = CurrentState.CurrentNewCrudItemName;
            tblSchemaRepeater.StartDate = dateMondayAsDateTime;
            tblSchemaRepeater.tblSchemaRepeatingType = new tblSchemaRepeatingType() { pkId = (int)SchemaType };

            if (string.IsNullOrEmpty(tblSchemaRepeater.Name))
            {
                GlobalFunctions.SetErrorMessage("Måste ange ett namn på schemat.");
                return;
            }

            string msg = "";
            if (sm.CreateOrUpdateSchemaRepeater(tblSchemaRepeater, ref msg))
            Response.Redirect(Path.ChangeExtension(Request.RawUrl, "aspx?s=1&sk=" + msg));
            else
            {
                ClearForm();
                Response.Redirect(Path.ChangeExtension(Request.RawUrl, "aspx?s=2&nin=" + HttpUtility.UrlEncode(CurrentState.CurrentNewCrudItemName) + "&msg=" + Constants.CreateBuilderSchemaErrors.UNIQUE_KEY_MSG));
            }
            
            ClearForm();
          }
        else
        {
            GlobalFunctions.SetErrorMessage("Du saknar behörighet för att ändra i detta schema.");
            Response.Redirect(Path.ChangeExtension(Request.RawUrl, "aspx"));

        }
    }

    /// <summary>
    /// Hands the grid the session list by reference, so rendering shows edits that are not yet
    /// saved.
    /// </summary>
    void ctrlSchemaType11_LoadEvents(ref List<tblEvent> eventList, DateTime currentDate)
    {

        eventList = EventList;
    }

    void ctrlSchemaType11_SwapEvent(string eventId, string swapEventId)
    {

    }

    /// <summary>
    /// Removes the first session event with that id; for an unknown id, Remove(null) changes
    /// nothing. The change stays in the session until the template is saved.
    /// </summary>
    void ctrlSchemaType11_RemoveEvent(string eventId)
    {
        if (IxbeDex.CurrentUser.IsOwnerSchema(CurrentState.SelectedSchema))
            EventList.Remove(EventList.FirstOrDefault(x => x.pkId == eventId));
        else
            GlobalFunctions.SetErrorMessage("Du saknar behörighet för att ändra i detta schema.");

        ctrlSchemaType11.RenderEvents();
    }

    void ctrlSchemaType11_MoveEvent(string eventId, string date, string userId)
    {

    }

    /// <summary>
    /// Adds a session event with a fresh GUID id. That id is not in the database, which is how
    /// OnCrudUpdate recognises the event as new and creates it. DateTime.Parse throws on an
    /// unparseable date, and row records the grid row used in ROLLINGBYONE mode.
    /// </summary>
    void ctrlSchemaType11_AddEvent(string eventTypeId, string date, string userId, int row)
    {
        if (IxbeDex.CurrentUser.IsOwnerSchema(CurrentState.SelectedSchema))
        {
            tblEvent item = new tblEvent();
            item.tblEventType = sm.GetEventTypeFromId(eventTypeId);
            item.pkId = Guid.NewGuid().ToString();
            item.dateStart = DateTime.Parse(date);
            item.tblUsers = new tblUsers() { pkId = userId };
            item.row = row;
            EventList.Add(item);


        }
        else
            GlobalFunctions.SetErrorMessage("Du saknar behörighet för att ändra i detta schema.");

        ctrlSchemaType11.RenderEvents();
    }

    #endregion


    ////////////////////////////////////////////////////////////////////////////
    // DataListRepeater
    ////////////////////////////////////////////////////////////////////////////

    #region DataListRepeater

    public string GetRollingSchemaClass()
    {
        // Returns the class only when the SchemaType getter has set RollingUsers earlier in this
        // request.
        if (RollingUsers) return "RollingUsersSchema";
        return "";
    }

    /// <summary>
    /// Refreshes schemaRepeatersList and gives the list control an id-to-name dictionary;
    /// ToDictionary throws if two templates share an id.
    /// </summary>
    private void LoadSchemaRepeatersList()
    {
        LoadSchemaRepeatersListFromDB();
        
        if (schemaRepeatersList != null)
        {
            Dictionary<string, string> dict = schemaRepeatersList.ToDictionary(
                k => k.pkId,
                v => v.Name);

            CtrlTemplateCrudList1.LoadCrudList(dict);
        }
    }

    public string GetCss(string pkId)
    {
        if (pkId == selectedId) return "itemSelected";
        else return "item";
    }

    /// <summary>
    /// Resets the form to a blank new template and re-renders the grid with an empty list.
    /// </summary>
    private void ClearForm()
    {
        EventList = new List<tblEvent>();
        tbName.Text = "#Nytt Schema";
        hfSchemaRepId.Value = "";
        cbActive.Checked = false;
        ctrlSchemaType11.RenderEvents();
    }

    /// <summary>
    /// In ROLLINGBYONE mode returns a red note saying the top row is the current week of the
    /// rotation, which matches the row shift in LoadSchemaAndEvents.
    /// </summary>
    public string CurrentWeekLabel()
    {
        if (SchemaType == Constants.SchemaRepeaterTypes.ROLLINGBYONE)
            return " <font color='red' style='float:right;'> Den översta raden är aktuell vecka i rullningen.</font>";
        return "";
    }

    /// <summary>
    /// Keeps templates whose FkSchemaRepeaterTypeId equals the mode's numeric value, so each page
    /// lists only its own kind.
    /// </summary>
    private void LoadSchemaRepeatersListFromDB()
    {
        schemaRepeatersList = sm.GetSchemaRepeatersFromSchemaId(this.SelectedStation).Where(c => c.FkSchemaRepeaterTypeId == (int)SchemaType).ToList();
    }

    /// <summary>
    /// Rotation offset from GetSchemaRepeaterCurrentWeek, set while loading a ROLLINGBYONE template
    /// with selected users; otherwise it stays 0.
    /// </summary>
    public int currentWeek = 0;
    /// <summary>
    /// Expects "command:value". An empty argument, or one that does not split into exactly two
    /// parts on ':', is ignored, so a value that itself contains a colon, such as a time, is
    /// dropped.
    /// </summary>
    public void RaisePostBackEvent(string eventArgument)
    {
        if (string.IsNullOrEmpty(eventArgument)) return;
        string[] eventArgs = eventArgument.Split(new Char[] { ':' });
        if (eventArgs.Length != 2) return;
        switch (eventArgs[0])
        {
            // Selecting a template clears the session user selection before loading, so users are
            // re-added from the stored mappings in order.
            case "schemaRepeaterClick":
                selectedId = eventArgs[1];
                hfSchemaRepId.Value = selectedId;
                Session.Remove("SelectedUsers");
                LoadSchemaAndEvents(selectedId);
                break;
            // Reset calls ResetRepeatersEvents from now, then saves through the form-based update
            // path with rollOutSchema false so no rollout runs, and asks the list control to
            // redirect.
            case "reset":
                if (!IxbeDex.CurrentUser.IsOwnerSchema(CurrentState.SelectedSchema))
                {
                    GlobalFunctions.SetErrorMessage("Du saknar behörighet för att ändra i detta schema.");
                    break;
                }
                tblSchemaRepeater schemaRepRes = sm.GetSchemaRepeatersFromSchemaId(CurrentState.CurrentSchema.pkId).Where(ss => ss.pkId == hfSchemaRepId.Value).FirstOrDefault();
                schemaRepRes.tblSchema = new tblSchema() { pkId = SelectedStation };
                sm.ResetRepeatersEvents(schemaRepRes, DateTime.Now);
                GlobalFunctions.SetSuccessMessage("Schemat återställt.");
                CurrentState.CurrentNewCrudItemName = schemaRepRes.Name;

                rollOutSchema = false;
                CtrlTemplateCrudList1_OnCrudUpdate(schemaRepRes.pkId);
                CtrlTemplateCrudList1.UpdateSuccessDoRedirect = true;
                break;
            // A non-Monday date is moved seven days ahead and normalised with GetMondayFromDate.
            // Events are then reset from that date, and the update runs with it as the start date
            // and rollout on. An unparseable date is ignored without a message.
            case "changeStart":
                if (!IxbeDex.CurrentUser.IsOwnerSchema(CurrentState.SelectedSchema))
                {
                    GlobalFunctions.SetErrorMessage("Du saknar behörighet för att ändra i detta schema.");
                    break;
                }
                DateTime fromDate;
                if (!DateTime.TryParse(eventArgs[1], out fromDate)) break; // Bad date from dtp
                if (fromDate.DayOfWeek != DayOfWeek.Monday)
                    fromDate = GlobalFunctions.GetMondayFromDate(fromDate.AddDays(7));
                tblSchemaRepeater schemaRepFrom = sm.GetSchemaRepeatersFromSchemaId(CurrentState.CurrentSchema.pkId).Where(ss => ss.pkId == hfSchemaRepId.Value).FirstOrDefault();
                schemaRepFrom.tblSchema = new tblSchema() { pkId = SelectedStation };
                sm.ResetRepeatersEvents(schemaRepFrom, fromDate);
                GlobalFunctions.SetSuccessMessage("Schemat återställt. Nya startdatumet är satt till: " + fromDate.ToString("yyyy-MM-dd"));
                CurrentState.CurrentNewCrudItemName = schemaRepFrom.Name;
                rollOutSchema = true;
                OnCrudUpdate(schemaRepFrom.pkId, fromDate, null);
                break;
            // A date later than the stored end only extends EndDate and reloads without re-adding
            // users. An earlier or equal date is handled like changeStart, as is any date when
            // EndDate is null (the lifted comparison is then false): Monday-normalised, events
            // reset from it, update run with it as the stop date.
            case "changeStop":
                if (!IxbeDex.CurrentUser.IsOwnerSchema(CurrentState.SelectedSchema))
                {
                    GlobalFunctions.SetErrorMessage("Du saknar behörighet för att ändra i detta schema.");
                    break;
                }
                tblSchemaRepeater schemaRepTo = sm.GetSchemaRepeatersFromSchemaId(CurrentState.CurrentSchema.pkId).Where(ss => ss.pkId == hfSchemaRepId.Value).FirstOrDefault();
                DateTime toDate;
                if (DateTime.TryParse(eventArgs[1], out toDate))
                {
                    rollOutSchema = true;
                    if (schemaRepTo.EndDate < (DateTime)toDate)
                    {
                        schemaRepTo.EndDate = (DateTime)toDate;
                        sm.UpdateSchemaRepeaterAndDeleteCache(schemaRepTo);
                        CurrentState.CurrentNewCrudItemName = schemaRepTo.Name;

                        GlobalFunctions.SetSuccessMessage("Schemat återställt. Nya slutdatumet är satt till: " + toDate.ToString("yyyy-MM-dd"));
                        LoadSchemaAndEventsNoUpd(schemaRepTo.pkId);
                    }
                    else
                    {
                        if (toDate.DayOfWeek != DayOfWeek.Monday)
                            toDate = GlobalFunctions.GetMondayFromDate(toDate.AddDays(7));
                        schemaRepTo = sm.GetSchemaRepeatersFromSchemaId(CurrentState.CurrentSchema.pkId).Where(ss => ss.pkId == hfSchemaRepId.Value).FirstOrDefault();
                        schemaRepTo.tblSchema = new tblSchema() { pkId = SelectedStation };
                        sm.ResetRepeatersEvents(schemaRepTo, toDate);                        
                        GlobalFunctions.SetSuccessMessage("Schemat återställt. Nya slutdatumet är satt till: " + toDate.ToString("yyyy-MM-dd"));
                        CurrentState.CurrentNewCrudItemName = schemaRepTo.Name;
                        rollOutSchema = true;
                        OnCrudUpdate(schemaRepTo.pkId, null, toDate);
                    }
                }
                break;

        }
    }

    private void LoadSchemaAndEvents(string schemaRepId)
    {
        LoadSchemaAndEvents(schemaRepId, true);
    }

    /// <summary>
    /// Reloads without re-adding mapped users, so in ROLLINGBYONE mode, where AddUsers keeps
    /// duplicates, the users are not appended a second time.
    /// </summary>
    private void LoadSchemaAndEventsNoUpd(string schemaRepId)
    {
        LoadSchemaAndEvents(schemaRepId, false);
    }

    /// <summary>
    /// Loads a template into the form: name and date range into CurrentState, optionally the mapped
    /// users in UserOrder order, and its events for the chosen week into the session list, with
    /// rows rotated in ROLLINGBYONE mode. When the id is not in this mode's list, nothing happens,
    /// not even a re-render.
    /// </summary>
    private void LoadSchemaAndEvents(string schemaRepId, bool addUsers)
    {

        LoadSchemaRepeatersListFromDB();
        tblSchemaRepeater schemaRepeater = null;
        if (schemaRepeatersList != null)
        {
            schemaRepeater = schemaRepeatersList.Where(r => r.pkId == schemaRepId).FirstOrDefault();
        }

        if (schemaRepeater != null)
        {
            if (schemaRepId != "-1")
            {
                if (schemaRepeater != null)
                {
                    CurrentState.CurrentNewCrudItemName = schemaRepeater.Name;
                    // Rolling templates that already have activations hide adding and moving
                    // users.
                    if((SchemaType == Constants.SchemaRepeaterTypes.ROLLING
                        || SchemaType == Constants.SchemaRepeaterTypes.ROLLINGBYONE)
                        && schemaRepeater.tblSchemaRepaterActivation.Count > 0)
                    {
                        ctrlSchemaType11.DisplayAddUser = false;
                        ctrlSchemaType11.DisplayUserBtnUserMove = false;
                   }
                    fromDate = ((DateTime)schemaRepeater.StartDate).ToString("yyyy-MM-dd");
                    CurrentState.CurrentRepeaterStartDate = fromDate;
                    // Without an end date, the range shown ends six months after the start.
                    if (schemaRepeater.EndDate != null)
                        toDate = ((DateTime)schemaRepeater.EndDate).ToString("yyyy-MM-dd");
                    else
                        toDate = ((DateTime)schemaRepeater.StartDate).AddMonths(6).ToString("yyyy-MM-dd");

                    CurrentState.CurrentRepeaterEndDate = toDate;

                    //Add selected users from mapping list
                    List<tblUserSchemaRepeaterMapping> mappings = schemaRepeater.tblUserSchemaRepeaterMapping.Distinct().ToList();
                    // Any mapping makes phDisableDate visible; with none it is hidden.
                    if (mappings != null && mappings.Count > 0)
                    {
                        phDisableDate.Visible = true;
                        if (addUsers)
                        {
                            foreach (var item in mappings.OrderBy(x => x.UserOrder))
                                AddUsers(item.FkUserId);
                        }
                    }
                    else
                        phDisableDate.Visible = false;

                    hfSchemaRepId.Value = schemaRepeater.pkId;

                    DateTime dateMonday;
                    // Week view "0" shows the current week as a midnight Monday; any other value
                    // shows the template's first week.
                    if (ddlWeekViewType.SelectedValue == "0")
                    {
                        dateMonday = GlobalFunctions.GetMondayFromDate(DateTime.Now);
                        dateMonday = DateTime.Parse(dateMonday.ToString("yyyy-MM-dd"));
                    }
                    else
                        dateMonday = (DateTime)schemaRepeater.StartDate;
                    EventList = sm.GetEventFromSchemaRepeaterId(schemaRepeater, dateMonday, IxbeDex.CurrentUser.CompanyId, (Constants.SchemaRepeaterTypes)schemaRepeater.tblSchemaRepeatingType.pkId, true);


                    // Rotates rows so that the current week of the rotation becomes row 0. With
                    // max 4 and currentWeek 1, row 0 gives (0-1)%4 = -1, corrected to 3, and row 2
                    // becomes 1. The C# remainder keeps the dividend's sign with a magnitude below
                    // max, so adding max once is enough; with currentWeek 0 the rows are
                    // unchanged.
                    if (SchemaType == Constants.SchemaRepeaterTypes.ROLLINGBYONE)
                    {
                        if (CurrentState.SelectedUsers != null)
                        {
                            int count = CurrentState.SelectedUsers.Count;
                            if (count > 0)
                                currentWeek = sm.GetSchemaRepeaterCurrentWeek(count, (DateTime)schemaRepeater.StartDate, dateMonday);
                        }
                        //Change order of table depending om week and selected weekview in table
                        List<tblEvent> eventList = EventList.ToList();
                        if (eventList != null && eventList.Count > 0)
                        {
                            // max is the number of rows used as the wrap length: the number of
                            // selected rows, or the highest row index plus one if that is larger.
                            int max = eventList.Max(s => s.row);
                            max++;
                            if (CurrentState.SelectedUsers != null && CurrentState.SelectedUsers.Count > max)
                                max = CurrentState.SelectedUsers.Count;

                            foreach (var item in eventList.OrderBy(x => x.row))
                            {
                                item.row = (item.row - currentWeek) % (max);
                                if (item.row < 0)
                                    item.row = max + item.row;
                            }
                        }
                        EventList = eventList;
                    }
                    tbName.Text = schemaRepeater.Name;

                    ctrlSchemaType11.SetDate(dateMonday);
                }
                else EventList = null;
            }
            ctrlSchemaType11.RenderEvents();
        }
    }

    #endregion

    /// <summary>
    /// Reloads the template list and clears the form.
    /// </summary>
    private void ctrlUserGroups1_DropDownListChange(string selectedValue)
    {
        LoadSchemaRepeatersList();
        ClearForm();
    }

    /// <summary>
    /// Changing the week view reloads the current template for the new week without re-adding
    /// users, so the current selection is kept.
    /// </summary>
    protected void ddlWeekViewType_SelectedIndexChanged(object sender, EventArgs e)
    {
        LoadSchemaAndEvents(hfSchemaRepId.Value, false);
    }

    /// <summary>
    /// Date range of the loaded template as yyyy-MM-dd text, set when a template loads and restored
    /// from CurrentState on postback; the locals of the same names in OnCrudUpdate do not touch
    /// these fields.
    /// </summary>
    public string fromDate = "";
    public string toDate = "";
}
