/*
 * Edits the "staff needs" events of the current schema inside the embedded ctrlSchemaType11 grid,
 * holding all changes in session until Update is pressed. On the first request OnInit loads the
 * events stored for the schema and the staff-needs user into EventList and sizes
 * CurrentState.SelectedUsers, whose entries are the grid's rows. The grid's AddEvent, RemoveEvent
 * and RemoveUser events change EventList and queue entries in EventListToBeRemoved and
 * EventListToBeUpdated, and LoadEvents hands EventList back for rendering. btnUpdate_Click deletes
 * and updates the queued events, then creates every event left in EventList, clears the matching
 * cache entries and redirects, so the page reloads the stored events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Ixnerix;
using ClosedXML.Excel;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic;
using Ixnerix.Common;

public partial class ctrl_schema_ctrlSchemaStaffNeeds : System.Web.UI.UserControl
{
    #region "Properties"
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }

    SchemaManager sm = SchemaManager.Instance;

    /// <summary>
    /// Fixed reference date, not today: the grid's StartDate is the Monday of this date's week on
    /// every request.
    /// </summary>
    System.DateTime date = new DateTime(2002,1,1);

    /// <summary>
    /// Resolved once per control instance; every event saved by btnUpdate_Click is assigned to this
    /// user.
    /// </summary>
    string _StaffNeedsUser = IxbeDex.CurrentCompany.CurrentStaffNeedsUser();

    #endregion

    /// <summary>
    /// Session key includes the current schema id, so each schema keeps its own pending list; the
    /// getter creates an empty list when none is stored, so it never returns null.
    /// </summary>
    public List<tblEvent> EventList
    {
        get
        {
            if (Session["EventListStaffNeeds" + CurrentState.CurrentSchema.pkId] == null)
                Session["EventListStaffNeeds" + CurrentState.CurrentSchema.pkId] = new List<tblEvent>();
            return (Session["EventListStaffNeeds" + CurrentState.CurrentSchema.pkId] as List<tblEvent>);
        }
        set { Session["EventListStaffNeeds" + CurrentState.CurrentSchema.pkId] = value; }
    }

    /// <summary>
    /// Events dropped in the grid, queued for sm.DeleteEvent in btnUpdate_Click and cleared there.
    /// </summary>
    public List<tblEvent> EventListToBeRemoved
    {
        get
        {
            if (Session["EventListStaffNeedsToBeRemoved" + CurrentState.CurrentSchema.pkId] == null)
                Session["EventListStaffNeedsToBeRemoved" + CurrentState.CurrentSchema.pkId] = new List<tblEvent>();
            return (Session["EventListStaffNeedsToBeRemoved" + CurrentState.CurrentSchema.pkId] as List<tblEvent>);
        }
        set { Session["EventListStaffNeedsToBeRemoved" + CurrentState.CurrentSchema.pkId] = value; }
    }

    /// <summary>
    /// Events whose row was shifted down, queued for sm.UpdateEvent; the same event can be queued
    /// more than once.
    /// </summary>
    public List<tblEvent> EventListToBeUpdated
    {
        get
        {
            if (Session["EventListStaffNeedsToBeUpdated" + CurrentState.CurrentSchema.pkId] == null)
                Session["EventListStaffNeedsToBeUpdated" + CurrentState.CurrentSchema.pkId] = new List<tblEvent>();
            return (Session["EventListStaffNeedsToBeUpdated" + CurrentState.CurrentSchema.pkId] as List<tblEvent>);
        }
        set { Session["EventListStaffNeedsToBeUpdated" + CurrentState.CurrentSchema.pkId] = value; }
    }

    public string StaffNeedsUser
    {
        get { return _StaffNeedsUser; }
    }

    private List<tblSchemaRepeater> schemaRepeatersList;

    protected override void OnInit(EventArgs e)
    {
        // Loading only on the first request keeps unsaved session edits across postbacks; the
        // redirect after saving makes the next request a fresh load.
        if (!Page.IsPostBack)
        {
            EventList = sm.GetEventFromSchemaIdAndUserId(CurrentState.CurrentSchema.pkId, StaffNeedsUser);
            // Writing back through the getter also turns a null result from the load into an empty
            // list stored in session.
            EventList = EventList; //reset view state

            if (EventList != null && EventList.Count > 0)
            {
                // Rows are zero-based, so the highest row plus one is the row count, e.g. rows 0
                // to 2 give 3.
                int eventRows = EventList.Max(x => x.row) + 1;

                if (eventRows != CurrentState.SelectedUsers.Count && eventRows > CurrentState.SelectedUsers.Count)
                {
                    // Appends eventRows entries, not the difference: with 3 rows and 1 selected
                    // user the list grows to 4.
                    for (int i = 0; i < eventRows; i++)
                    {
                        //Resize selected users to fit events
                        CurrentState.SelectedUsers.Add(StaffNeedsUser);
                    }
                }
            }

            CurrentState.SelectedUsers = CurrentState.SelectedUsers;    //reset view state
        }

        base.OnInit(e);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Flags are set on every request, hiding the grid features this view does not use.
        ctrlSchemaType11.DisplayJobRequest = false;
        ctrlSchemaType11.DisplayPrint = false;
        ctrlSchemaType11.DisplayComments = false;
        ctrlSchemaType11.DisplaySortUsers = false;
        ctrlSchemaType11.DisplayRuleCost = false;
        ctrlSchemaType11.DisplayRules = false;

        ctrlSchemaType11.DisplayLiMoveEvent = false;
        ctrlSchemaType11.DisplayLiInfoEditEvent = false;
        ctrlSchemaType11.DisplayLiAbsenseEvent = false;

        ctrlSchemaType11.EnableShowAckTime = false;
        ctrlSchemaType11.IsAvaliabilityModeApplicable = false;
        ctrlSchemaType11.DisplaySchemaDate = false;


        if(ctrlSchemaType11.IsOwnerSchema())
            ctrlSchemaType11.DisplayUserBtnUserRemove = true;

        // Handlers are attached on every load because event subscriptions do not survive a
        // postback.
        ctrlSchemaType11.AddEvent += ctrlSchemaType11_AddEvent;
        ctrlSchemaType11.RemoveEvent += ctrlSchemaType11_RemoveEvent;
        ctrlSchemaType11.LoadEvents += ctrlSchemaType11_LoadEvents;
        ctrlSchemaType11.StartDate = GlobalFunctions.GetMondayFromDate(date);
        ctrlSchemaType11.RemoveUser += ctrlSchemaType11_RemoveUser;
    }

    void ctrlSchemaType11_LoadEvents(ref List<tblEvent> eventList,  DateTime currentDate)
    {
        // Returns the session list itself by reference, so the grid renders the same instance the
        // other handlers change; currentDate is not used.
        eventList = EventList;
    }

    void ctrlSchemaType11_RemoveUser(List<string> eventId, string userId, bool removeUpcomingEvents, int index)
    {
        List<tblEvent> temporaryEventList = EventList.Where(x => eventId.Contains(x.pkId)).ToList();    //get the events where the removebutton were pressed.
        List<int> rows = new List<int>();

        if (temporaryEventList.Count > 0)
        {
            // Each matching event is queued for deletion and taken out of EventList, and its row
            // is recorded once.
            foreach (tblEvent item in temporaryEventList) //All rows deleted
            {
                tblEvent theEvent = EventList.FirstOrDefault(x => x.pkId == item.pkId);

                if (theEvent != null)
                {
                    if (!rows.Contains(theEvent.row))
                        rows.Add(theEvent.row);

                    EventListToBeRemoved.Add(theEvent);
                    EventList.Remove(theEvent);
                }
            }

            
            // For each emptied row, every event below it moves up one row and is queued for
            // update, and one entry for userId is dropped from SelectedUsers.
            foreach (int item in rows)
            {
                //Lower all rows under the row that was deleted
                List<tblEvent> events = EventList.Where(x => x.row > item).ToList();

                foreach (tblEvent theEvent in events)
                {
                    tblEvent theTemporaryEvent = EventList.FirstOrDefault(x => x.pkId == theEvent.pkId);

                    if (theTemporaryEvent != null)
                    {
                        theTemporaryEvent.row -= 1;
                        EventListToBeUpdated.Add(theTemporaryEvent);
                    }
                }

                // userId must be in SelectedUsers: IndexOf returns -1 otherwise and RemoveAt
                // throws.
                CurrentState.SelectedUsers.RemoveAt(CurrentState.SelectedUsers.IndexOf(userId));
            }
        }
    }

    void ctrlSchemaType11_RemoveEvent(string eventId)
    {
        tblEvent ev = EventList.FirstOrDefault(x => x.pkId == eventId);

        if (ev != null)
        {
            EventList.Remove(ev);
            EventListToBeRemoved.Add(ev);

            // The row is collapsed only when this removal left it empty, e.g. removing A from a
            // row holding A and B keeps the row, and removing B afterwards collapses it.
            if (IsAllEventOnRowUpForDelete(ev.pkId))
            {

                //Lower all rows above the row that was deleted
                List<tblEvent> allUp = EventList.Where(x => x.row > ev.row).ToList();

                foreach (tblEvent item in allUp)
                {
                    tblEvent theEvent = EventList.FirstOrDefault(x => x.pkId == item.pkId);

                    if (theEvent != null)
                    {
                        theEvent.row -= 1;
                        EventListToBeUpdated.Add(theEvent);
                    }
                }

                // The first entry is dropped, not a specific user, since every entry added by this
                // control is StaffNeedsUser.
                if (CurrentState.SelectedUsers.Count > 0)
                    CurrentState.SelectedUsers.RemoveAt(0);
            }
        }

        ctrlSchemaType11.RenderEvents();
    }

    private bool IsAllEventOnRowUpForDelete(string eventId)
    {
        // True only when the event is already queued for removal and no event in EventList remains
        // on its row; eventId must therefore be queued before calling.
        var currentTblEvent = EventListToBeRemoved.FirstOrDefault(x => x.pkId == eventId);
        bool returnValue = false;

        if (currentTblEvent != null)
        {
            int currentRow = currentTblEvent.row;

            var listEventAllUp = EventList.Where(x => x.row == currentRow).ToList();
            var listEventAllUpToBeDeleted = EventListToBeRemoved.Where(x => x.row == currentRow).ToList();

             if (listEventAllUpToBeDeleted.Count > 0 && listEventAllUp.Count == 0)
                returnValue = true;
        }

        return returnValue;
    }

    void ctrlSchemaType11_AddEvent(string eventTypeId, string _date, string userId,int row)
    {
        // The event exists only in session until Update; the new Guid id lets RemoveEvent find it,
        // and DateTime.Parse throws FormatException on a date string it cannot read.
        EventList.Add(new tblEvent()
        {
            tblEventType = sm.GetEventTypeFromId(eventTypeId),
            pkId = Guid.NewGuid().ToString(),
            dateStart = DateTime.Parse(_date),
            Subject = "SelectedStaffNeedsEvent",
            tblUsers = new tblUsers() { pkId = userId },
            row = row
        });

        ctrlSchemaType11.RenderEvents();
    }

    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        try
        {
            string currentUserId = IxbeDex.CurrentUser.User.pkId;
            string currentSchemaId = CurrentState.SelectedSchema;    //Nu ska Staffneed gå på current state schema.

            bool error = false;

            // Deletions and row updates run first and their queues are cleared, so a later save
            // does not repeat them.
            foreach (tblEvent item in EventListToBeRemoved)
                if (item != null)
                    sm.DeleteEvent(item);

            EventListToBeRemoved.Clear();

            foreach (tblEvent item in EventListToBeUpdated)
                if (item != null)
                    sm.UpdateEvent(item);

            EventListToBeUpdated.Clear();


            //Add events to the correct schema
            foreach (tblEvent item in EventList)   //Events maked.
            {
                if (item != null)
                {
                    item.tblUsers = new tblUsers() { pkId = StaffNeedsUser };       //Adding the choosed user to the event.
                    item.tblSchema = new tblSchema() { pkId = currentSchemaId };  //Adding the physical schema to the event.
                    item.tblUsersCreateBy = new tblUsers() { pkId = currentUserId };
                    item.dateEnd = item.dateStart;

                    string outMessage = "";
                    if (!sm.CreateEvent(item, ref outMessage,false))    //Send out notifications = false.
                        error = true;
                }
            }


            // Key is built from company, schema and staff-needs user; every cached entry starting
            // with it is dropped so the reload after the redirect reads fresh data.
            string cacheKey = "GetEventFromSchemaIdAndUserId_" + IxbeDex.CurrentUser.CompanyId + "_" + CurrentState.CurrentSchema.pkId + "_" + StaffNeedsUser;
            Ixnerix.BusinessLogic.CacheManager.DeleteCacheStartsWith(cacheKey);

            if (error)
                GlobalFunctions.SetDefaultErrorMessage();
            else
                GlobalFunctions.SetDefaultSuccessMessage();
        }
        catch (Exception ex)
        {
            // Failures are only logged and the redirect still runs, so any edits not yet saved are
            // lost from the page.
            DBErrorLog.Log(IxbeDex.CurrentUser.User, this.GetType().FullName, ex, CurrentState.SelectedSchema);
        }

        Response.Redirect(Request.RawUrl);
    }

    protected void addUser_Click(object sender, EventArgs e)
    {
        // Adds an empty grid row; rows correspond to entries in SelectedUsers, all set to
        // StaffNeedsUser here.
        CurrentState.SelectedUsers.Add(StaffNeedsUser);
        CurrentState.SelectedUsers = CurrentState.SelectedUsers;    //reset view state
        ctrlSchemaType11.RenderEvents();    
    }
}
