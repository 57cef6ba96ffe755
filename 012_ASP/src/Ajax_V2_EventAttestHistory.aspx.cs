/*
 * Renders the attestation history of one event, newest change first, for users at level 400 or
 * higher. Page_Load fetches the rows and binds them to a repeater. The public helpers then format
 * each row's modification time, its attested start and end, and the user who attested it.
 */
#region NameSpace
using System;
using System.Web.UI;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using MELVALIN;
using System.Transactions;
using System.Data;
using System.Data.Common;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessObject;
using Ixnerix.MessageSystem;
using Ixnerix.Common;
using System.Collections.Generic;
using ClosedXML;
using System.Linq;
using System.Web.Security;
using System.Security.Cryptography;
using System.Web;
#endregion

public partial class Ajax_V2_EventAttestHistory : System.Web.UI.Page, IRequiresSessionState
{
    #region Controls
    protected Repeater repAttestedHistory;
    #endregion

    #region Private Properties
    private List<tblAttestedTimesHist> _AttestedHistoryList;
    private UserManger um = new UserManger();
    #endregion

    protected void Page_Load(object sender, System.EventArgs e)
    {

        string eventId  = Request.QueryString["eventid"];

        // Users below level 400 get nothing bound, so the repeater renders no rows.
        if (IxbeDex.CurrentUser.User.UserLevel.Value >= 400)
        {
            repAttestedHistory.DataSource = GetAttestedHistoryList(eventId);
            repAttestedHistory.DataBind();
        }
    }
    #region Get modified Date
    public string GetModifiedDate(tblAttestedTimesHist hist)
    {
        return hist.modifiedDateTime.ToString("yyyy-MM-dd HH:mm");
    }
    #endregion

    #region Get Attested Start
    public string GetAttestedStart(tblAttestedTimesHist hist)
    {
        // The backslash makes the colon a literal in the custom format, which gives hours and
        // minutes such as 08:30.
        return string.Format("{0:hh\\:mm}", hist.attestedStartTime);
    }
    #endregion

    #region Get Attested End
    public string GetAttestedEnd(tblAttestedTimesHist hist)
    {
        return string.Format("{0:hh\\:mm}", hist.attestedEndTime);
    }
    #endregion

    #region Get Attester
    public string GetAttester(tblAttestedTimesHist hist)
    {
        // This runs one user lookup per rendered row; an unknown user yields an empty string
        // instead of markup.
        tblUsers attestorUser = um.RetriveUser(hist.modifiedBy, true);
        if (attestorUser != null)
        {

            // The full name is HTML-encoded because the string goes into the page as markup.
            return "<i class=\"L sprite sprite-" + attestorUser.Sprite + "\"></i><strong>" + HttpUtility.HtmlEncode(attestorUser.FullName) + "</strong>";
        }
        return "";
    }
    #endregion
    #region Get Attested History List
    private List<tblAttestedTimesHist> GetAttestedHistoryList(string eventId)
    {
        AttestedTimes AttestManager = new AttestedTimes();
        // Sorting by modifiedDateTime in descending order puts the latest change first; the result
        // is also kept in AttestedHistoryList.
        AttestedHistoryList = AttestManager.GetAttestedTimesHistoryFromEventId(eventId).OrderByDescending(e => e.modifiedDateTime).ToList(); ;

        return AttestedHistoryList;
    }
    #endregion

    #region Properties wit get set           
        private List<tblAttestedTimesHist> AttestedHistoryList
        {
            get
            {
                // Creates an empty list on first read, so readers never get null before a load.
                if (_AttestedHistoryList == null) { _AttestedHistoryList = new List<tblAttestedTimesHist>(); }
                return _AttestedHistoryList;
            }
            set { _AttestedHistoryList = value; }
        }
    #endregion

}
