/*
 * An Ajax page that binds the latest overtime history rows of one user of the current company to
 * the overtimeHistory control in Page_Load. The public helpers build per-row text. SelectedEvent
 * turns an event id into an HTML snippet with a colored swatch, a label, the date, clock times and
 * the modifier, or into trigger text when no event is found. BeforeOrAfter reloads the same
 * history to sum balances for one overtime entry around a given time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.UI.WebControls;
using Ixnerix.BusinessLogic;
using IxbeDex;
using Ixnerix.DataAccessLayer;

public partial class Ajax_overtime_OvertimeHistory : System.Web.UI.Page
{
    // tblEventClassType id of the clock-in/clock-out class (lookup row 1)
    private enum EventClassTypes { BeginEnd2Clock = 1 }
    #region ManagerVariables

    private readonly UserManger um = new UserManger();
    private readonly SchemaManager sm = SchemaManager.Instance;

    #endregion

    private int rows = 50;

    protected void Page_Load(object sender, EventArgs e)
    {
        string userId = Request.QueryString["id"];
        var overtimeHistory = this.ListOvertimeByCompanyIdAndUserId(userId, this.rows);

        this.overtimeHistory.DataSource = overtimeHistory;
        this.overtimeHistory.DataBind();
    }


    /// <summary>
    /// Fetches up to amountOfRows rows for the whole company and only then keeps this user's rows,
    /// so 50 company rows with 12 for this user yield 12.
    /// </summary>
    private List<ListOvertimeByCompanyId_Result> ListOvertimeByCompanyIdAndUserId(string userId, int amountOfRows)
    {
        return this.um.ListOvertimeByCompanyId(IxbeDex.CurrentCompany.GetCompany().pkId, amountOfRows).Where(o => o.overtimeHistoryUserId == userId).ToList();
    }

    public tblUsers SelectedUser(string userId)
    {
        return this.um.RetriveUser(userId, true);
    }

    public string SelectedEvent(string eventId, string triggerName, int triggerId, string modifiedBy)
    {
        var theEvent = this.sm.RetrieveEventWithAllInfo(eventId);

        // When no event is found, the listed triggers give '<trigger> av <modifier>',
        // PassBorttaget gives a fixed text, and any other trigger id gives an empty string.
        if (theEvent == null)
        {
            string foundInEvent = triggerName + " av " + modifiedBy;
            switch (triggerId)
            {
                case (int)Ixnerix.Common.Constants.OvertimeTrigger.ÖvertidKomptid:
                    foundInEvent = foundInEvent + "";
                    break;
                case (int)Ixnerix.Common.Constants.OvertimeTrigger.Ändrat:
                    foundInEvent = foundInEvent + "";
                    break;
                case (int)Ixnerix.Common.Constants.OvertimeTrigger.KompledighetBorttagen:
                    foundInEvent = foundInEvent + "";
                    break;
                case (int)Ixnerix.Common.Constants.OvertimeTrigger.TimklassBorttagen:
                    foundInEvent = foundInEvent + "";
                    break;
                case (int)Ixnerix.Common.Constants.OvertimeTrigger.Kompledighet:
                    foundInEvent = foundInEvent + "";
                    break;
                case (int)Ixnerix.Common.Constants.OvertimeTrigger.PassBorttaget:
                    return "Komptid ändrad av " + modifiedBy;
                default:
                    return "";
            }

            return foundInEvent; 
        }

        // The event type color is prefixed with '#' and used inline, e.g. 'FF0000' becomes
        // '#FF0000'.
        var eventClasses = theEvent.tblEventType.tblEventClass;
        string eventColor = "#" + theEvent.tblEventType.Color;

        var background = "<div class=\"divEventBackground\" style=\"background-color:" + eventColor + ";\" ></div>";

        background = background + "";
        var eventTypeDateLabel = new StringBuilder("<b>");
        eventTypeDateLabel.Append("Pass: ");

        string eventClassInfo = "";

        // A named type shows DisplayDateLableAndName when that has non-blank text, else Name; an
        // unnamed type falls back to DisplayDateLable.
        if (!String.IsNullOrEmpty(theEvent.tblEventType.Name))
            if (!String.IsNullOrWhiteSpace(theEvent.tblEventType.DisplayDateLableAndName))
                eventTypeDateLabel.Append(theEvent.tblEventType.DisplayDateLableAndName);
            else
                eventTypeDateLabel.Append(theEvent.tblEventType.Name);
        else
            eventTypeDateLabel.Append(theEvent.tblEventType.DisplayDateLable);

        eventTypeDateLabel.Append(" (" + theEvent.dateStart.ToShortDateString() + ")</b> ");

        // Only the first class of the clock type adds a red '<name>: 08:00-16:30, ' segment;
        // otherwise that segment stays empty.
        if (eventClasses != null)
        {
            var clock = eventClasses.FirstOrDefault(ec => ec.tblEventClassType != null && ec.tblEventClassType.id == (int)EventClassTypes.BeginEnd2Clock);
            if (clock != null)
            {
                var eventClassType = clock.tblEventClassType;
                eventClassInfo = "<b style='color:red;'>" + eventClassType.name + ":</b> " + clock.StartTime.ToString(RemoveSeconds()) + "-" + clock.EndTime.ToString(RemoveSeconds()) + ", ";
            }
        }

        StringBuilder detailedEvent = new StringBuilder();
        detailedEvent.Append(background);
        detailedEvent.Append(eventTypeDateLabel.ToString());
        detailedEvent.Append(eventClassInfo);
        detailedEvent.Append(modifiedBy);

        return detailedEvent.ToString();
    }

    /// <summary>
    /// Custom format in which the backslash makes the colon literal, giving hours and minutes only,
    /// e.g. 08:30.
    /// </summary>
    private static string RemoveSeconds()
    {
        return "hh\\:mm";
    }

    public string OddOrEven(int number)
    {
        return (number & 1) != 0 ? "even" : "odd";
    }

    /// <summary>
    /// Sums overtimeHistorySaldo for this user's rows with the given overtime id, created before
    /// date ('before') or up to and including it ('after'). Other states give an empty string, and
    /// no matching rows give '0'. Each call reloads the history with 50 rows.
    /// </summary>
    public string BeforeOrAfter(int overtimeId, string userId, System.DateTime date, string state)
    {
        var overtimeHistory = this.ListOvertimeByCompanyIdAndUserId(userId, 50);
        var result = overtimeHistory.Where(o => o.fkOvertimeId == overtimeId).ToList();

        switch (state)
        {
            case "before":
                result = result.Where(o => o.createdDate < date).ToList();
                break;
            case "after":
                result = result.Where(o => o.createdDate <= date).ToList();
                break;
            default:
                return "";
        }

        if (!result.Any())
            return "0";

        return result.Sum(s => s.overtimeHistorySaldo).ToString();
    }
}
