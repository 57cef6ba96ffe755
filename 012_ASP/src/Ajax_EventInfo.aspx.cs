/*
 * Renders read-only details for one event, identified by the "e" query value, through public
 * string fields that the page markup reads. Page_Load calls LoadEvent only for a non-empty id
 * other than "-1"; in every other case the field defaults ("00:00", "Nej" and so on) are shown.
 * LoadEvent copies the event type's times, name, colour, image, break and unit, plus the event's
 * own break window and dates, into those fields. GetCustomerList separately builds one combined
 * option list of the current company's activities, projects and customers.
 */
using Ixnerix.BusinessLogic;
using Ixnerix.BusinessLogic.Administration;
using Ixnerix.BusinessLogic.TimeReport;
using Ixnerix.DataAccessLayer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Ajax_EventInfo : System.Web.UI.Page {
    SchemaManager sm = SchemaManager.Instance;

    public string selBgImage = "bgE0" + ".png";
    public string startTime = "00:00";
    public string endTime = "00:00";
    public string createDate = "";
    public string editDate = "";
    public string breakStart = "Nej";
    public string breakEnd = "";
    public string tbName = "";
    public string tbAlias = "";
    public string tbColor = "990099";
    public string timeUnit = "0";
    public string tbBreakInMinutes = "0";
    public string eventId = "";
    public string tbBreakStart = "00:00";
    public string cbAbsenceValue = "0";
    public int isWholeEvent = 1;
    public int divAbsenceVisable = 1;
    public string accountableId = "";
    public string absenceType = "Nej";


    protected void Page_Load(object sender, EventArgs e) {
        string eid = Request.QueryString["e"];
        if (!String.IsNullOrEmpty(eid) && eid != "-1")
            LoadEvent(eid);
    }

    private void LoadEvent(string eid) {
        tblEvent eventx = sm.RetrieveEventWithAllInfo(eid);
        if (eventx != null && eventx.tblEventType != null) {
            tblEventType eventt = eventx.tblEventType;
            if (eventt.TimeStart.HasValue)
                startTime = String.Format("{0:hh\\:mm}", eventt.TimeStart);
            if (eventt.TimeEnd.HasValue)
                endTime = String.Format("{0:hh\\:mm}", eventt.TimeEnd);
            tbName = eventt.Name;
            tbColor = eventt.Color;
            selBgImage = eventt.BgImage;
            tbBreakInMinutes = eventt.BreakInMinutes.ToString();
            if (eventx.BreakStartDateTime.HasValue) {
                // breakStart and breakEnd are set together, so the markup shows text such as
                // "12:00 - 12:30", or just "Nej" when the event has no break.
                breakStart = eventx.BreakStartDateTime.Value.ToString("HH:mm");
                breakEnd = " - " + eventx.BreakEndDateTime.Value.ToString("HH:mm");
            }
            tbAlias = eventt.Alias;
            timeUnit = eventt.TimeUnit.ToString();
            eventId = eid;
            accountableId = eventt.AccountableId;
            createDate = eventx.CreateDate.ToString();
            editDate = eventx.ModifyDate.ToString();

        }
    }

    /// <summary>
    /// Holds the combined options after the first call to GetCustomerList; that the list is already
    /// filled is what makes later calls return null.
    /// </summary>
    public List<ComboBoxList> clist;

    /// <summary>
    /// Produces HTML options for the current company; only the first call on a page returns markup,
    /// and later calls return null.
    /// </summary>
    public string GetCustomerList() {
        string ret = "";
        List<tblCustomer> lc = new List<tblCustomer>();
        List<tblProject> lp = null;
        List<tblProjectActivity> lpa = null;

        if (clist == null) {
            clist = new List<ComboBoxList>();
            // Only activities whose project and customer are both active are listed; the ordering
            // here is replaced by the final sort on display name.
            lpa = (from c in ProjectActivityManager.Instance.ListAllByCompanyId(IxbeDex.CurrentUser.CompanyId)
                   where c.tblProject.active && c.tblProject.tblCustomer.active
                   orderby c.tblProject.tblCustomer.customerName, c.tblProject.projectName
                   select c).ToList<tblProjectActivity>();
            lp = (from c in ProjectManager.Instance.ListAllProjectsByCompanyId(IxbeDex.CurrentUser.CompanyId)
                  where c.active && c.tblCustomer.active
                  orderby c.tblCustomer.customerName, c.projectName
                  select c).ToList<tblProject>();
            lc = (from c in TimeReportManager.Instance.ListAllCustomersByCompanyId(IxbeDex.CurrentUser.CompanyId)
                  where c.active
                  select c).ToList<tblCustomer>();

            if (lc != null) {
                // The A_, P_ and C_ prefixes on each value tell activity, project and customer ids
                // apart in a single dropdown, and the display names join the levels with a »
                // separator, for example "Customer » Project » Activity".
                foreach (tblProjectActivity item in lpa)
                    clist.Add(new ComboBoxList {
                        CPA = "A_" + item.pkId,
                        CPAName = item.tblProject.CustomerName + " &raquo; " + item.tblProject.projectName + " &raquo; " + item.activityName
                    });
                foreach (tblProject item in lp)
                    clist.Add(new ComboBoxList {
                        CPA = "P_" + item.pkId,
                        CPAName = item.CustomerName + " &raquo; " + item.projectName
                    });
                foreach (tblCustomer item in lc)
                    clist.Add(new ComboBoxList {
                        CPA = "C_" + item.pkId,
                        CPAName = item.customerName
                    });
            } else
                ret += "<option disabled=\"disabled\">Inga projekt</option>";

            // Every entry is sorted by its display name, so activities and projects fall under
            // their customer's name in alphabetical order.
            foreach (ComboBoxList e in clist.OrderBy(e => e.CPAName))
                ret += "<option value=\"" + e.CPA + "\">" + e.CPAName + "</option>";

            return ret;

        }
        return null;
    }
}
