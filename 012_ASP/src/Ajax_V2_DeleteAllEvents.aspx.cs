/*
 * Fills a user-selection control for the page and, through a static web method, an event-selection
 * control with the current schema's events between two dates. Page_Load reads "uid" and "sys" from
 * the query string: when both are present the user list holds one built-in system user, otherwise
 * it holds the company's active, non-internal users. LoadEvents parses the two dates, queries the
 * current schema and hands the result to Ucctrl on a separate page instance; the caller only gets
 * back a success flag. Exceptions in each entry point are logged and swallowed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Script.Serialization;
using System.Web.Services;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;

public partial class Ajax_V2_DeleteAllEvents : System.Web.UI.Page
{
    /// <summary>
    /// Stays empty unless "uid" is present and not "-1"; public so it can be read outside the
    /// code-behind.
    /// </summary>
    public string SingleUserId = string.Empty;
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            string userId = Request.QueryString["uid"];
            string systemId = Request.QueryString["sys"];

            // A "-1" uid is treated like a missing one here only; the branch below checks just for
            // non-empty, so uid=-1 with sys set still builds a system user with id "-1".
            if (!string.IsNullOrEmpty(userId) && userId != "-1")
            {
                SingleUserId = userId;
            }

            if (!(string.IsNullOrEmpty(systemId)) && (!string.IsNullOrEmpty(userId)))
            {
                LoadSystemUsers(userId);
            }
            else
            {
                LoadUsers();
            }

        }
        catch (Exception ex)
        {
            // The error is logged with the current web user and event arguments and not rethrown,
            // so the page still renders with whatever was set before the failure.
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(),
                                    this.GetType().FullName, "UpdateEvent",
                                    ex, sender, e);
        }
    }

    private void LoadUsers()
    {
        UserManger userManager = new UserManger();
        // Keeps only active users whose employee group is not internal.
        List<tblUsers> userList = userManager.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId,"")
                                             .Where(u => u.IsActive && !u.tblEmployeeGroup.isInternal)
                                             .ToList();
        // When no user qualifies, neither control property is set.
        if (userList.Any())
        {
            ucctrlUserSelectList.UserList = userList;
            ucctrlUserSelectList.UserEmployeeGroup = SchemaManager.Instance.ListAllEmployeeGroupsByCompanyId(IxbeDex.CurrentUser.CompanyId);
        }
    }

    [WebMethod]
    public static bool LoadEvents(string startDate, string endDate)
    {
        try
        {
            // Creates a separate page instance that is never run through the request pipeline, so
            // its controls are not initialized as on a served page; the event list control is
            // given to it here.
            var deleteAllEvents = new Ajax_V2_DeleteAllEvents { ucctrlEventSelectList = new ctrl_schema_ctrlEventSelectList() };
            var schemaManager = SchemaManager.Instance;
            // The schema comes from shared per-user state, not from the request.
            var currentSchemaId = CurrentState.CurrentSchema.pkId;
            DateTime dateStart, dateEnd;
            // Parsing uses the server's current culture; if either date fails to parse, false is
            // returned without querying.
            bool dateStartParsed = DateTime.TryParse(startDate, out dateStart);
            bool dateEndParsed = DateTime.TryParse(endDate, out dateEnd);


            if (dateStartParsed && dateEndParsed)
            {
                List<tblEvent> eventList = schemaManager.GetEventFromDateIdAndSchema(dateStart, dateEnd, currentSchemaId);

                // The events go only to the control on the temporary instance; the web method's
                // caller receives just true or false.
                return deleteAllEvents.Ucctrl(eventList);
            }
            else
            {
                return false;
            }
        }
        catch (Exception ex)
        {
            // Any failure, including in schema lookup or the query, yields false.
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(),
                                "LoadEvents", ex);
            return false;
        }
    }

    /// <summary>
    /// Assigns the given events to the event-selection control and reports success; an exception is
    /// logged with the list and turned into false.
    /// </summary>
    public bool Ucctrl(List<tblEvent> eventList)
    {

        try
        {
            if (eventList.Any() || eventList != null)
            {
                ucctrlEventSelectList.EventList = eventList;

                return true;
            }
            return false;
        }
        catch (Exception ex)
        {
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(),
                                   this.GetType().FullName,
                                   ex, eventList);

            return false;
        }
    }

    /// <summary>
    /// Builds a one-entry user list whose id is the requested uid, placed in a group named "System"
    /// with pkId "undefined", user level 100 and active until one year from now. The same group
    /// instance goes into the group list so the user's group is found among the listed groups.
    /// </summary>
    private void LoadSystemUsers(string userId)
    {
        List<tblUsers> userList = new List<tblUsers>();
        List<tblEmployeeGroup> employeeGroupList = new List<tblEmployeeGroup>();

        tblEmployeeGroup employeeGroup = new tblEmployeeGroup { name = "System", pkId = "undefined" };
        userList.Add(new tblUsers { FirstName = "Dynamiskt", LastName = "Behov", pkId = userId, tblEmployeeGroup = employeeGroup, UserLevel = 100,  ActiveToDate = DateTime.Now.AddYears(1)});
        employeeGroupList.Add(employeeGroup);
        ucctrlUserSelectList.UserList = userList;
        ucctrlUserSelectList.UserEmployeeGroup = employeeGroupList;
    }
}
