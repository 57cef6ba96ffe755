/*
 * Backs the dialog for creating or editing a schedule event. Page_Load sets the title and
 * placeholders from the eid and noEdit query values. For an existing event, LoadEvent copies its
 * event type's times, name, colour, break, alias, time unit and accountable id into public fields
 * and picker controls. GetCustomerList builds an HTML option list of the active activities,
 * projects and customers of the current user's company. It caches the entries in clist, so it is
 * meant to run once per page instance.
 */
using Ixnerix.BusinessLogic;
using Ixnerix.BusinessLogic.Administration;
using Ixnerix.BusinessLogic.TimeReport;
using Ixnerix.DataAccessLayer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;


public partial class Ajax_Event : System.Web.UI.Page
{
    /// <summary>
    /// Singleton business manager used by LoadEvent to fetch the event together with its type.
    /// </summary>
    SchemaManager sm = SchemaManager.Instance;

    public string tbName = "";
    public string tbAlias = "";
    public string tbColor = "";
    /// <summary>
    /// These string defaults are what remains when no event is loaded or its type is missing.
    /// </summary>
    public string timeUnit = "0";
    public string tbBreakInMinutes = "";
    public string eventId = "";
    public string tbBreakStart = "00:00";
    public string cbAbsenceValue = "0";
    public int isWholeEvent = 1;
    public int divAbsenceVisable = 1;
    public string accountableId = "";
    public string absenceWarning = "";
    /// <summary>
    /// Holds a readonly attribute string that is set only when the loaded event has absences; it
    /// stays empty otherwise.
    /// </summary>
    public string absenceDisable = "";
    
    /// <summary>
    /// Null until GetCustomerList first runs; once filled, any later call on the same page instance
    /// returns null instead of rebuilding the options.
    /// </summary>
    public List<ComboBoxList> clist;

    public string GetCustomerList()
    {
        string options = "";

        List<tblCustomer> customerList = new List<tblCustomer>();

        if (this.clist == null)
        {
            clist = new List<ComboBoxList>();
            List<tblProject> projectList = null;
            List<tblProjectActivity> activityList = null;

            // Activities are kept only when both their project and that project's customer are
            // active, and projects follow the same rule; customers need only be active themselves.
            // The orderings here do not matter, since the final loop re-sorts by display text.
            activityList = ProjectActivityManager.Instance.ListAllByCompanyId(IxbeDex.CurrentUser.CompanyId)
                .OrderBy(c => c.tblProject.tblCustomer.customerName)
                .ThenBy(c => c.tblProject.projectName)
                .Where(c => c.tblProject.active && c.tblProject.tblCustomer.active).ToList();

            projectList = ProjectManager.Instance.ListAllProjectsByCompanyId(IxbeDex.CurrentUser.CompanyId)
                .OrderBy(c => c.tblCustomer.customerName)
                .ThenBy(c => c.projectName)
                .Where(c => c.active && c.tblCustomer.active).ToList();

            customerList = TimeReportManager.Instance.ListAllCustomersByCompanyId(IxbeDex.CurrentUser.CompanyId)
                .Where(c => c.active).ToList();

            // The customer list comes from ToList, so this branch is taken even when the company
            // has no customers.
            if (customerList != null)
            {


                foreach (tblProjectActivity activity in activityList)
                {
                    // Each value is a kind prefix plus the key, and names are HTML-encoded before
                    // being joined with &raquo; separators. For example, activity 7 yields value
                    // A_7 and text customer » project » activity.
                    clist.Add(new ComboBoxList() { CPA = "A_" + activity.pkId, CPAName = Server.HtmlEncode(activity.tblProject.CustomerName) + " " + "&raquo;" + " " + Server.HtmlEncode(activity.tblProject.projectName) + " " + "&raquo;" + " " + Server.HtmlEncode(activity.activityName) });
                }

                foreach (tblProject project in projectList)
                {
                    clist.Add(new ComboBoxList() { CPA = "P_" + project.pkId, CPAName = Server.HtmlEncode(project.CustomerName) + " " + "&raquo;" + " " + Server.HtmlEncode(project.projectName) });
                }

                foreach (tblCustomer customer in customerList)
                {
                    clist.Add(new ComboBoxList() { CPA = "C_" + customer.pkId, CPAName = Server.HtmlEncode(customer.customerName) });
                }
            }
            else
            {
                options += "<option disabled=\"disabled\">Inga projekt</option>";
            }

            // Options are sorted by the encoded display text only, so activities, projects and
            // customers are interleaved rather than grouped by kind.
            foreach (ComboBoxList cb in clist.OrderBy(e => e.CPAName))
            {
                options += "<option value=\"" + cb.CPA + "\">" + cb.CPAName + "</option>";
            }

            return options;
        }
        else
            return null;
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        phAccountable.Visible = IxbeDex.CurrentCompany.DisplayCustomerRegister;

        // Starts hidden; only LoadEvent can show it, when the event type has an accountable id.
        this.phOptionRemove.Visible = false;

        string eId = Request.QueryString["eid"];
        string noEdit = Request.QueryString["noEdit"];

        // An eid switches the dialog to edit mode; without one, the save-on-all-schedules option
        // is shown for creation.
        if (!string.IsNullOrEmpty(eId))
        {
            LoadEvent(eId);
            CtrlDialogFrame1.DialogTitle = "Ändra/ta bort bokning";
        }
        else
        {
            phSaveOnAllSchema.Visible = true;
            CtrlDialogFrame1.DialogTitle = "Skapa schemapass";
        }

        // Any non-empty noEdit overrides the title set above and hides the save button, whatever
        // eid holds.
        if (!string.IsNullOrEmpty(noEdit))
        {
            CtrlDialogFrame1.DialogTitle = "Info om pass";
            phSaveButton.Visible = false;
        }
    }

    private void LoadEvent(string eid)
    {
        // When the event or its type is missing, nothing is filled and the field defaults stay in
        // place.
        tblEvent _event = this.sm.RetriveEventWithEventType(eid);

        if (_event != null)
        {
            if (_event.tblEventType != null)
            {
                // An event with registered absences gets a warning, a readonly attribute and
                // disabled start, end and break pickers, yet its values are still loaded below.
                if (_event.tblEventAbsence != null && _event.tblEventAbsence.Count > 0)
                {
                    this.absenceWarning = "Detta pass har frånvaro registrerat.<br />Tider kan ej ändras om inte frånvaron tas bort.";
                    this.absenceDisable = "readonly=\"readonly\"";

                    this.timePickerStart.Disabled = "disabled";
                    this.timePickerEnd.Disabled = "disabled";
                    this.tpBrakeStartTime.Disabled = "disabled";
                }


                tblEventType type = _event.tblEventType;

                this.timePickerStart.Value = type.TimeStart.ToString();
                this.timePickerEnd.Value = type.TimeEnd.ToString();
                this.tbName = type.Name;

                this.tbColor = type.Color;
                // tbColor keeps the stored value while the picker gets it prefixed with #, so a
                // stored ff0000 becomes #ff0000.
                this.ctrlColorPicker1.Value = "#" + type.Color;
                this.tbBreakInMinutes = type.BreakInMinutes.ToString();

                // Without a break start the picker keeps whatever value it already had.
                if (type.BreakStartTime.HasValue)
                    this.tpBrakeStartTime.Value = type.BreakStartTime.Value.ToString();

                this.tbAlias = type.Alias;
                this.timeUnit = type.TimeUnit.ToString();
                this.eventId = eid;

                this.accountableId = type.AccountableId;
                // Only an exact empty string hides the remove option; a null accountable id fails
                // this test and makes the option visible.
                if (this.accountableId == "")
                {
                    this.phOptionRemove.Visible = false;
                }
                else
                {
                    this.phOptionRemove.Visible = true;
                }
            }
        }
    }
}
