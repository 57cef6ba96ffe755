/*
 * Manages a user's job-warning time windows. On first load, the user id from the u query parameter
 * is kept in a hidden field and that user's warnings are bound. Later postbacks reuse the field to
 * add a warning from the form and time pickers, or to delete one through a "delete:<id>" postback
 * argument. Either change then rebinds the list.
 */
using Ixnerix.BusinessLogic;
using Ixnerix.Common;
using Ixnerix.DataAccessLayer;
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Ajax_UserJobWarningTimePicker : System.Web.UI.Page, IRequiresSessionState,
        IPostBackEventHandler
{
    private UserManger um = new UserManger();

    protected void Page_Load(object sender, EventArgs e)
    {
        // An expiry in the past keeps browsers from serving a cached list.
        Response.Cache.SetExpires(DateTime.Now.AddMinutes(-160));


        if (!IsPostBack)
        {
            if (!(string.IsNullOrEmpty(Request.QueryString["u"])))
                hfCurrentUserId.Value = Request.QueryString["u"];

            LoadWarningListFromDB(hfCurrentUserId.Value);
        }
           
    }

    public string GetDayName(int dayOfWeek)
    {
        return Ixnerix.Common.Util.GetDayNameFromDayOfWeek(dayOfWeek);
    }

    public string FormatTime(TimeSpan time)
    {
        // No zero padding: 9 hours 5 minutes becomes "9:5".
        return string.Format("{0}:{1}", time.Hours, time.Minutes);
    }

    private void LoadWarningListFromDB(string currUserId)
    {
        var warnList = um.GetUserJobWarningsByUserId(currUserId);
        repJobWarnings.DataSource = warnList;
        repJobWarnings.DataBind();
    }
    #region IPostBackEventHandler Members

    public void RaisePostBackEvent(string eventArgument)
    {
        if (string.IsNullOrEmpty(eventArgument))
            return;

        // Exactly two parts are required, so an id that itself contains a colon is ignored, as is
        // any command other than delete.
        string[] cmdArgs = eventArgument.Split(new char[]{':'});
        if (cmdArgs.Length != 2)
            return;

        switch (cmdArgs[0])
        {
            case "delete":
                {
                    DeleteWarning(cmdArgs[1]);
                    break;
                }
        }
    }
    #endregion

    private void DeleteWarning(string pkId)
    {
        if (um.DeleteJobWarning(pkId))
        {
            LoadWarningListFromDB(hfCurrentUserId.Value);
        }
        else
        {
            GlobalFunctions.SetDefaultErrorMessage();
        }
    }

    public string FormatUrl(string s)
    {
        return "";
    }

    protected void btnAdd_Click(object sender, EventArgs e)
    {
        // sDay is read straight from the posted form; an empty value adds nothing.
        string day = Request.Form["sDay"].ToString();

        if (!string.IsNullOrEmpty(day))
        {
            tblUserJobWarnings userWarning = new tblUserJobWarnings();

            userWarning.dayOfWeek = int.Parse(day);
            // Only the time of day is kept from each picker; its date part is discarded.
            userWarning.startTime = Convert.ToDateTime(startTimePickerCtrl.Value).TimeOfDay;
            userWarning.endTime = Convert.ToDateTime(endTimePickerCtrl.Value).TimeOfDay;

            // The owner comes from the hidden field set on first load.
            userWarning.tblUsers = new tblUsers() { pkId = hfCurrentUserId.Value };
            userWarning.isWholeDay = false;

            if (um.CreateJobWarning(userWarning))
            {
                LoadWarningListFromDB(hfCurrentUserId.Value);
            }
            else
            {
                GlobalFunctions.SetDefaultErrorMessage();
            }
        }        
    }
    protected void repJobWarnings_ItemCommand(object source, RepeaterCommandEventArgs e)
    {
     
    }
  
}
