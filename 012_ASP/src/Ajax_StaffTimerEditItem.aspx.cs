/*
 * Loads one staff time record named by the "i" query value and, if it belongs to the current
 * user's company, formats its in and out times as "yyyy-MM-dd HH:mm", using the current time for a
 * missing one. The static web method edits a record by replacing it: it builds a new record from
 * the old one with the given dates and comment, saves it, then flags the old record as a change
 * history item.
 */
using Ixnerix.BusinessLogic.StaffTimer;
using Ixnerix.DataAccessLayer;
using System;
using System.Web;
using System.Web.Services;

public partial class Ajax_StaffTimerEditItem : System.Web.UI.Page {
    public string pkId = "";
    public string DateIn = "";
    public string DateOut = "";
    public string coment = "";

    protected void Page_Load(object sender, EventArgs e) {
        GlobalFunctions.AjaxUserLoggedOutMessage("../");
        pkId = Request.QueryString["i"];
        if (!String.IsNullOrEmpty(pkId)) {
            tblStaffTime q = Manager.Instance.GetFromId(pkId);
            // A record from another company is treated like a missing one, so DateIn and DateOut
            // stay empty strings.
            if (q != null && q.FkComapnyId == IxbeDex.CurrentUser.CompanyId) {
                if (q.DateIn.HasValue)
                    DateIn = q.DateIn.Value.ToString("yyyy-MM-dd HH:mm");
                else
                    DateIn = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
                if (q.DateOut.HasValue)
                    DateOut = q.DateOut.Value.ToString("yyyy-MM-dd HH:mm");
                else
                    DateOut = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
            }
        }
        DataBind();
    }

    [WebMethod]
    public static bool ChangeDateStaffTimerEventFromId(string pkid, string dateIn, string dateOut, bool isNotValid, string coment) {
        if (!HttpContext.Current.Request.IsAuthenticated)
            return false;
        tblStaffTime q = Manager.Instance.GetFromId(pkid);
        if (q == null || q.FkComapnyId != IxbeDex.CurrentUser.CompanyId)
            return false;
        // The copy keeps the name and personal numbers, and links company, user and schema only by
        // their ids.
        tblStaffTime newone = new tblStaffTime();
        newone.Name = q.Name;
        newone.PersonalNumbers = q.PersonalNumbers;
        newone.tblCompany = new tblCompany {
            pkId = q.FkComapnyId
        };
        newone.tblUsers = new tblUsers {
            pkId = q.FkUserId
        };
        if (q.tblSchema != null)
            newone.tblSchema = new tblSchema {
                pkId = q.tblSchema.pkId
            };
        // A date string DateTime.Parse cannot read throws here, before the isNotValid branch is
        // reached.
        newone.DateIn = DateTime.Parse(dateIn);
        newone.Coment = HttpUtility.UrlDecode(coment);
        newone.DateOut = DateTime.Parse(dateOut);
        // When isNotValid is set, only the original is flagged and updated, and the new record is
        // not saved.
        if (isNotValid) {
            q.isChangeHistoryItem = true;
            return Manager.Instance.Update(q, (int)Ixnerix.Common.Constants.FlexTimeTrigger.Ändrat);
        }
        // The original is flagged only after the new record is created, so a failed create leaves
        // it unchanged and returns false.
        if (Manager.Instance.Create(newone, (int)Ixnerix.Common.Constants.FlexTimeTrigger.Ändrat)) {
            q.isChangeHistoryItem = true;
            return Manager.Instance.Update(q, (int)Ixnerix.Common.Constants.FlexTimeTrigger.Ändrat);
        }
        return false;
    }
}
