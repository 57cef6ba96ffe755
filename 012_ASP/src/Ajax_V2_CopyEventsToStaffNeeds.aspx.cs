/*
 * Fills the user picker and the schema dropdown for a page that works on the current company's
 * events and schemas. Page_Load reads the company's schemas, puts the current schema first and
 * stores them in a dictionary keyed by pkId. It then loads either one synthetic system user, when
 * the sys and uid query values are both present, or the company's active users from non-internal
 * groups. Finally it binds the dropdown on the first request only. Every method logs exceptions to
 * DBErrorLog and does not rethrow them, so the page still renders with whatever was filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;

public partial class Ajax_V2_CopyEventsToStaffNeeds : System.Web.UI.Page
{

    #region Controls

    protected ctrl_user_ctrlUserSelectList ucctrlUserSelectList;
    protected DropDownList schemaDropDownList;

    #endregion

    #region Public Properties

    /// <summary>
    /// Set only when uid is non-empty and not "-1"; otherwise it stays null.
    /// </summary>
    public string SingleUserId;

    #endregion

    #region Page Events

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            SchemaManager sm = SchemaManager.Instance;
            Dictionary<string, string> tblSchemaDictionary = new Dictionary<string, string>();
            // Sorting descending on a boolean puts the current schema first, and OrderBy keeps the
            // rest in order: A, B(current), C becomes B, A, C.
            var tblSchemas = sm.GetSchemaAndStationFromCompanyIdList(IxbeDex.CurrentUser.CompanyId)
                .OrderByDescending(schema => schema.pkId == CurrentState.CurrentSchema.pkId);

            string userId = Request.QueryString["uid"];
            string isSystemUsers = Request.QueryString["sys"];

            // Dictionary.Add throws on a duplicate pkId, and the catch then skips loading users
            // and the dropdown.
            foreach (tblSchema s in tblSchemas)
                tblSchemaDictionary.Add(s.pkId, s.name);

            if (!string.IsNullOrEmpty(userId) && userId != "-1")
                SingleUserId = userId;

            // A uid of "-1" still takes the system branch when sys is set, even though
            // SingleUserId stays unset.
            if (!String.IsNullOrEmpty(isSystemUsers) && !string.IsNullOrEmpty(userId))
                LoadSystemUsers(userId);
            else
                LoadUsers();

            // The dictionary's insertion order, current schema first, becomes the dropdown's
            // order.
            LoadSchema(tblSchemaDictionary);
        }
        catch (Exception exp)
        {
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(),
                this.GetType().FullName,
                "Page_Load",
                exp,
                new object[] { sender, e });
        }
    }

    #endregion

    #region Private Methods

    private void LoadUsers()
    {
        try
        {
            UserManger um = new UserManger();

            // Keeps only active users whose employee group is not internal.
            var userList = um.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "")
                           .Where(u => u.IsActive && !u.tblEmployeeGroup.isInternal).ToList(); // External groups

            // An empty list returns before either property is set, so the control keeps its own
            // defaults.
            if (!userList.Any())
                return;

            ucctrlUserSelectList.UserList = userList;

            var listAllEmployeeGroupsByCompanyId = SchemaManager.Instance.ListAllEmployeeGroupsByCompanyId(IxbeDex.CurrentUser.CompanyId);

            ucctrlUserSelectList.UserEmployeeGroup = listAllEmployeeGroupsByCompanyId;
        }
        catch (Exception exp)
        {

            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(),
                this.GetType().FullName,
                "LoadUsers",
                exp,
                new object[0]
                );
        }
    }

    private void LoadSchema(Dictionary<string, string> tblSchemaDictionary)
    {
        // On postbacks the dropdown keeps the items and selection it already has.
        if (IsPostBack)
            return;

        this.schemaDropDownList.DataSource = tblSchemaDictionary;
        // Dictionary items are KeyValuePairs, so the schema name is shown and its pkId is the
        // submitted value.
        this.schemaDropDownList.DataTextField = "Value";
        this.schemaDropDownList.DataValueField = "Key";
        this.schemaDropDownList.DataBind();
    }

    private void LoadSystemUsers(string userId)
    {
        try
        {
            List<tblUsers> us = new List<tblUsers>();
            // Builds an in-memory group "System" with pkId "undefined", holding one user with the
            // given id, level 100 and active for one year from now.
            tblEmployeeGroup tblEmployeeGrop = new tblEmployeeGroup { name = "System", pkId = "undefined" };

            us.Add(new tblUsers
                {
                    FirstName = "Dynamiskt", LastName = "Behov", pkId = userId, tblEmployeeGroup = tblEmployeeGrop,
                    UserLevel = 100, ActiveToDate = DateTime.Now.AddYears(1)
                });

            List<tblEmployeeGroup> listOfGroups = new List<tblEmployeeGroup> { tblEmployeeGrop };

            ucctrlUserSelectList.UserList = us;
            ucctrlUserSelectList.UserEmployeeGroup = listOfGroups;
        }
        catch (Exception exp)
        {

            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(),
                this.GetType().FullName,
                "LoadSystemUsers",
                exp,
                new object[] { userId }
                );
        }

    } 
    #endregion
}
