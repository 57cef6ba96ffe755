/*
 * Builds HTML option markup for a place picker in time reporting, covering absence types and the
 * company's customers, projects and activities. Each option value is a record key behind a prefix:
 * F_ for absence, A_ for activity, P_ for project, C_ for customer. Display text is HTML-encoded.
 * Both methods return one concatenated string, and the page load does nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic.Administration;
using Ixnerix.BusinessLogic.TimeReport;
using System.Web.SessionState;
using Ixnerix.BusinessLogic;


public partial class ajax_placeSelect : System.Web.UI.Page, IRequiresSessionState
{
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }

    /// <summary>
    /// Options sort by absence name and show "Frånvaro: " before it. A null list yields only the
    /// disabled "Inga projekt" placeholder, because cblist stays empty; an empty list yields an
    /// empty string.
    /// </summary>
    public string GetAbsenceList()
    {
        string result = "";
        List<tblAbsence> alist = new List<tblAbsence>();
        alist = SchemaManager.Instance.ListAllAbsenceTypes();
        List<ComboBoxList> cblist = new List<ComboBoxList>();
        if (alist != null)
        {
            foreach (tblAbsence a in alist)
            {
                cblist.Add(new ComboBoxList { CPA = "F_" + a.pkId, CPAName = a.absenceName });
            }
        }
        else result = "<option disabled=\"disabled\">Inga projekt</option>";

        foreach (ComboBoxList cbl in cblist.OrderBy(e => e.CPAName))
        {
            result += "<option value=\"" + cbl.CPA + "\">Frånvaro: " + HttpUtility.HtmlEncode(cbl.CPAName) + "</option>";
        }

        return result;
    }

    public string GetCustomerList()
    {
        string result = "";
        List<tblCustomer> plist = new List<tblCustomer>();
        List<tblProject> prlist = null;
        List<tblProjectActivity> palist = null;

        // Activities are kept only when the activity, its project and its customer are all active.
        // Projects need themselves and their customer active. Both sort by customer name, then
        // project name.
        palist = ProjectActivityManager.Instance.ListAllByCompanyId(IxbeDex.CurrentUser.CompanyId).OrderBy(c => c.tblProject.tblCustomer.customerName).ThenBy(c => c.tblProject.projectName).Where(e => e.tblProject.active == true && e.tblProject.tblCustomer.active == true && e.active == true).ToList();
        prlist = ProjectManager.Instance.ListAllProjectsByCompanyId(IxbeDex.CurrentUser.CompanyId).OrderBy(c => c.tblCustomer.customerName).ThenBy(c => c.projectName).Where(e => e.active == true && e.tblCustomer.active == true).ToList();
        // Customers are filtered to active ones but keep the order the manager returns them in.
        plist = TimeReportManager.Instance.ListAllCustomersByCompanyId(IxbeDex.CurrentUser.CompanyId).Where(e => e.active == true).ToList();

        if (plist != null)
        {
            // Options are appended as all activities, then all projects, then all customers. An
            // activity renders as customer » project » activity, and a project as customer »
            // project.
            foreach (tblProjectActivity pa in palist)
            {
                result += "<option value=\"A_" + pa.pkId + "\">" + HttpUtility.HtmlEncode(pa.tblProject.CustomerName) + " &raquo; " + HttpUtility.HtmlEncode(pa.tblProject.projectName) + " &raquo; " + HttpUtility.HtmlEncode(pa.activityName) + "</option>";
            }
            foreach (tblProject pr in prlist)
            {
                result += "<option value=\"P_" + pr.pkId + "\">" + HttpUtility.HtmlEncode(pr.CustomerName) + " &raquo; " + HttpUtility.HtmlEncode(pr.projectName) + "</option>";
            }
            foreach (tblCustomer ac in plist)
            {
                result += "<option value=\"C_" + ac.pkId + "\">" + HttpUtility.HtmlEncode(ac.customerName) + "</option>";
            }
        }
        else result = "<option disabled=\"disabled\">Inga projekt</option>";

        return result;
    }


    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
