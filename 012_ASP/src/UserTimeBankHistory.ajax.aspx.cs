/*
 * An Ajax page that binds a user's time bank history, taken from the 'uid' query value, to a
 * repeater; a missing uid or a null result leaves it unbound. The public helpers each format one
 * history record: minute amounts through a shared hours-and-minutes formatter, dates as short
 * dates, the creation time with a fixed pattern, and the creator's full name.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using Ixnerix.DataAccessLayer;
using IxbeDex;
using Ixnerix.BusinessLogic.TimeBank;

public partial class Ajax_timebank_UserTimeBankHistory : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string userId = Request.QueryString["uid"];
        if (!string.IsNullOrEmpty(userId))
        {
            TimeBankManager manager = TimeBankManager.Instance;

            List<tblUsersTimebankHistory> summary = manager.GetTimeBankHistoryByUserId(userId);
            if (summary != null)
            {
                this.repTimeBankSummary.DataSource = summary;
                this.repTimeBankSummary.DataBind();
            }
        }
    }

  
    public string GetOldAmount( tblUsersTimebankHistory hist)
    {
        return GlobalFunctions.ConvertMinutesToDisplayHoursAndMinutes(hist.oldValue);
    }
    public string GetNewAmount(tblUsersTimebankHistory hist)
    {
        return GlobalFunctions.ConvertMinutesToDisplayHoursAndMinutes(hist.newValue);
    }
    public string GetOldDate(tblUsersTimebankHistory hist)
    {
        return hist.oldDate.ToShortDateString();
    }
    public string GetNewDate(tblUsersTimebankHistory hist)
    {
        return hist.newDate.ToShortDateString();
    }
    public string GetDateCreated(tblUsersTimebankHistory hist)
    {
        return hist.createdDate.ToString("yyyy-MM-dd HH:mm");
    }
    /// <summary>
    /// Formats the absolute change with an explicit sign, e.g. old 90 and new 30 give a difference
    /// of -60, which is formatted with a leading '-'; zero is shown with '+'.
    /// </summary>
    public string GetDiff(tblUsersTimebankHistory hist)
    {
        int diff = hist.newValue - hist.oldValue;
        string symbol = "+";
        if(diff < 0)
        {
            diff *= -1;
            symbol = "-";
        }
        string result = symbol + GlobalFunctions.ConvertMinutesToDisplayHoursAndMinutes(diff);
        return result;
    }

    public string GetModifiedByName(tblUsersTimebankHistory hist )
    {
        return hist.tblUsersCreatedBy.FullName;
    }
}
