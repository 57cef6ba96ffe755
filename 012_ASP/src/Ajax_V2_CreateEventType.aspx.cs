/*
 * Builds HTML option markup for an event-type form: a combined list of activities, projects and
 * customers, and a select of hour classifications. GetCustomerList reads the current user's
 * company data once and caches the combined entries in clist. GetEventClassSelect wraps the
 * classification options from GenerateOptionsFromEventClassTypeList in a select with a placeholder
 * and a trailing option. Both of these read EventClassTypes, which loads the active
 * classifications on first use and keeps them for the page's lifetime. Page_Load only sets the
 * accountable section's visibility and the SaveAsTemplate flag, which the other methods do not
 * read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Ixnerix.MessageSystem;
using Ixnerix.BusinessLogic;
using Ixnerix.BusinessLogic.Administration;
using Ixnerix.BusinessObject;
using Ixnerix.BusinessLogic.TimeReport;
using Ixnerix.DataAccessLayer;
using Ixnerix.Common;

public class Ajax_V2_CreateEventType : Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Null until GetCustomerList first runs; once filled, it also acts as the flag that makes
    /// later calls on the same page instance return null instead of markup.
    /// </summary>
    public List<ComboBoxList> clist;
    /// <summary>
    /// Stays "off" unless the request carries a non-empty "save" query value; Page_Load sets it
    /// before any markup that reads it is rendered.
    /// </summary>
    public string SaveAsTemplate = "off";
    List<tblEventClassType> _EventClassTypes;

    #region Controls

    protected HtmlInputText timePickerCreateEventTypeStart;
    protected HtmlInputText timePickerCreateEventTypeEnd;


    protected HtmlInputText tpCreateEventTypeBrakeStartTime;
    protected Repeater repEventClass;
    protected PlaceHolder phOptionRemove;
    protected PlaceHolder phAccountable;
    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        phAccountable.Visible = IxbeDex.CurrentCompany.DisplayCustomerRegister;

        string saveAsTemp = Request.QueryString["save"];

        if (!String.IsNullOrEmpty(saveAsTemp))
            SaveAsTemplate = "on";
    }

    #region Properties
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return ((System.Web.Profile.DefaultProfile)(Context.Profile)); }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(Context.ApplicationInstance));
        }
    }
    #endregion


    public string GetCustomerList()
    {
        String result = "";
        List<tblCustomer> tblCustomers = new List<tblCustomer>();
        List<tblProject> tblProjects = null;
        List<tblProjectActivity> tblProjectActivity = null;

        // Only the first call builds output, so calling this a second time from the markup yields
        // null, which renders nothing.
        if (clist == null)
        {
            clist = new List<ComboBoxList>();

            #region Activity

            // An activity is kept only when its project is active and that project's customer is
            // active; the ternary returns false for inactive projects without reading the
            // customer.
            tblProjectActivity = ProjectActivityManager.Instance.ListAllByCompanyId(IxbeDex.CurrentUser.CompanyId).OrderBy(c => c.tblProject.tblCustomer.customerName).ThenBy(c => c.tblProject.projectName).Where(c => c.tblProject.active ? c.tblProject.tblCustomer.active : false).ToList();
            #endregion

            #region project

            tblProjects = ProjectManager.Instance.ListAllProjectsByCompanyId(IxbeDex.CurrentUser.CompanyId).OrderBy(c => c.tblCustomer.customerName).ThenBy(c => c.projectName).Where(c => c.active ? c.tblCustomer.active : false).ToList();

            #endregion

            #region customer

            tblCustomers = TimeReportManager.Instance.ListAllCustomersByCompanyId(IxbeDex.CurrentUser.CompanyId).Where(c => c.active).ToList(); 

            #endregion

            #region generate list

            if (tblCustomers != null)
            {
                // Prefixes "A_", "P_" and "C_" keep ids from the three tables distinct in one
                // value space, so an activity and a project with the same pkId (e.g. 7) become
                // "A_7" and "P_7".
                foreach (var p in tblProjectActivity)
                {
                    // Names are HTML-encoded here and written unencoded later, so CPAName must
                    // always hold already-encoded text around the literal &raquo; separators.
                    clist.Add(new ComboBoxList { CPA = "A_" + p.pkId, CPAName = HttpUtility.HtmlEncode(p.tblProject.CustomerName) + " &raquo; " + HttpUtility.HtmlEncode(p.tblProject.projectName) + " &raquo; " + HttpUtility.HtmlEncode(p.activityName) });
                }

                foreach (var tp in tblProjects)
                {
                    clist.Add(new ComboBoxList { CPA = "P_" + tp.pkId, CPAName = HttpUtility.HtmlEncode(tp.CustomerName) + " &raquo; " + HttpUtility.HtmlEncode(tp.projectName) });
                }
                foreach (var c in tblCustomers)
                {
                    clist.Add(new ComboBoxList { CPA = "C_" + c.pkId, CPAName = HttpUtility.HtmlEncode(c.customerName) });
                }
            }
            else
            {
                result = "<option disabled=\"disabled\">Inga projekt</option>";
            }
            

            #endregion

            // Entries are sorted on their already-encoded display text, which merges activities,
            // projects and customers into a single order; a customer "Acme" sorts just before its
            // own "Acme &raquo; …" project and activity lines.
            foreach (var c in clist.OrderBy(e => e.CPAName))
            {
                // The value is attribute-encoded here, while CPAName is inserted as is because it
                // was encoded when built.
                result += "<option value=\"" + HttpUtility.HtmlAttributeEncode(c.CPA) + "\">" + c.CPAName + "</option>";
            }

            return result;
        }
        else
        {
            return null;
        }
    }

    #region Eventclass

    public string GetEventClassSelect(string currentFkEventClassType)
    {
        string newSelected = "";
        string options = "";
        int currentFkEventTypeClassification;
        // A missing or non-numeric id leaves the parsed value at 0, e.g. "abc" gives 0, so the
        // placeholder becomes selected.
        int.TryParse(currentFkEventClassType, out currentFkEventTypeClassification);

        if(currentFkEventTypeClassification <1)
            newSelected = "selected='selected'";

        options += "<select class='tb selEventClass' style='padding:3px;width:200px;'>";
        // The placeholder is disabled yet may be the selected one, so it shows as a prompt; it
        // shares value -1 with the last option.
        options += "<option value='-1' disabled='disabled' " + newSelected + "> -- Välj en timklassificering -- </option>";

        options += GenerateOptionsFromEventClassTypeList(currentFkEventTypeClassification);

        options += "<option value='-1'> -- Ta bort när passet uppdateras -- </option>";
        options += "</select>";

        return options;
    }

    public string GenerateOptionsFromEventClassTypeList(int fkEventClassType)
    {
        string newSelected = "";
        string tempReturnString = "";

        // At most one option is marked selected per classification id match; if no id matches,
        // only the placeholder can be selected.
        foreach (tblEventClassType ect in EventClassTypes)
        {
            newSelected = "";

            if (fkEventClassType == ect.id)
                newSelected = "selected='selected'";

            tempReturnString += "<option value='"  + ect.id .ToString()+ "' "+ newSelected +">" + HttpUtility.HtmlEncode(ect.name) + "</option>";
        }

        return tempReturnString;

    }

    /// <summary>
    /// Loaded lazily and cached in _EventClassTypes; assigning a list skips the lookup, and
    /// assigning null makes the next read load again.
    /// </summary>
    public List<tblEventClassType> EventClassTypes
    {
        get
        {
            if (_EventClassTypes == null)
                _EventClassTypes = SchemaManager.Instance.ListAllActiveEventTypeClass();

            return _EventClassTypes;
        }
        set { _EventClassTypes = value; }
    }

    #endregion
}
