/*
 * Warns a user who is scheduled for a shift now but is not clocked in. Page_Load reads the
 * company's tolerance in minutes, which defaults to 5. Only when the lazily computed
 * UserIsLoggedIntoStafftimer is false does it scan the user's events from yesterday to tomorrow in
 * start order. The first public-schema shift that covers the current time, widened by the
 * tolerance on both sides, sets the label and keeps the control visible. Every other path hides
 * the control. The two properties cache the staff-time lookup and the derived flag for the rest of
 * the request.
 */
using System;
using System.Linq;
using System.Web.Profile;
using Ixnerix.BusinessLogic;
using Ixnerix.BusinessLogic.StaffTimer;
using Ixnerix.DataAccessLayer;

public partial class ctrl_StaffTimer_CtrlStaffTimerLoginWarning : System.Web.UI.UserControl
{
    /// <summary>
    /// Set once the lookup has run, so a null result is cached and not queried again.
    /// </summary>
    private bool _staffTimerLoggedInItemHasBeenSet;

    private tblStaffTime _staffTimerLoggedInItem;

    /// <summary>
    /// Null until first read; after that it holds the derived flag for the request.
    /// </summary>
    private bool? _userIsLoggedIntoStafftimer;
    protected DefaultProfile Profile { get { return (DefaultProfile)Context.Profile; } }
    protected ASP.global_asax ApplicationInstance { get { return (ASP.global_asax)Context.ApplicationInstance; } }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (IxbeDex.CurrentCompany.DisplayStaffTimer && IxbeDex.CurrentUser.User != null)
        {
            // Tolerance in minutes used when the company has no stored offset.
            var offset = 5;
            var info = CompanyManager.Instance.GetStaffTimerInfo(IxbeDex.CurrentUser.CompanyId);
            if (info != null)
                if (info.staffTimerTimeOffset != null)
                    offset = (int)info.staffTimerTimeOffset;

            var offsetTimespan = new TimeSpan(0, offset, 0);
            if (!UserIsLoggedIntoStafftimer)
            {
                var events = SchemaManager.Instance.GetEventFromDateIdAndUserId(DateTime.Today.AddDays(-1),
                    DateTime.Today.AddDays(1), IxbeDex.CurrentUser.User.pkId);


                lblWarning.Text = "";
                if (events != null)
                {
                    // Sorted by start so the earliest matching shift decides the message.
                    events = events.OrderBy((ev) => ev.dateStart).ToList();
                    foreach (var item in events)
                    {
                        if (item.tblSchema != null && item.tblSchema.IsPublic)
                        {
                            var myEventType = item.tblEventType;

                            var timeNow = DateTime.Now;
                            var shiftStart = item.dateStart.Date + myEventType.TimeStart;
                            var shiftEnd = item.dateStart.Date + myEventType.TimeEnd;
                            if (shiftEnd < shiftStart)
                                shiftEnd += TimeSpan.FromDays(1);
                            // Compares the shift on its own date; an end before the start runs into
                            // the next day. With offset 5 at 08:00, a shift of 07:30-09:00 that day
                            // warns because 07:30 is at most 07:55 and 09:00 is after 08:05.
                            if (myEventType.TimeStart != null && shiftStart <= timeNow.Subtract(offsetTimespan) && myEventType.TimeEnd != null && shiftEnd > timeNow.Add(offsetTimespan))
                            {
                                lblWarning.Text = "Du är schemalagd men inte instämplad i personalliggaren<br />";

                                // Staff-time rows already tied to this shift mean the user clocked
                                // in and out, so the text switches to the hint about adjusting
                                // times.
                                if (item.tblStaffTime.Count > 0)
                                {
                                    lblWarning.Text = "Du har redan loggat in och ut på det passet du är schemalagd på. Om utloggningen var felaktig, justera i <a href='Personalliggare.aspx'><b><u>Mina Tider</u></b></a>.";
                                }

                                // Returning here skips the hide below, leaving the control visible
                                // with the message.
                                return;
                            }
                        }
                    }
                }
            }
        }

        // Reached when the timer is not displayed, there is no user, the user is clocked in, or no
        // shift matches.
        Visible = false;
    }

    public tblStaffTime StaffTimerLoggedInItem
    {
        get
        {
            // Queries only on first read; the flag prevents repeat queries when the result is
            // null.
            if (_staffTimerLoggedInItem == null && !_staffTimerLoggedInItemHasBeenSet && IxbeDex.CurrentUser.User != null)
            {
                _staffTimerLoggedInItem = Manager.Instance.IsUserLoggedIn(IxbeDex.CurrentUser.User.pkId);
                _staffTimerLoggedInItemHasBeenSet = true;
            }
            return _staffTimerLoggedInItem;
        }
        set
        {
            _staffTimerLoggedInItem = value;
            _staffTimerLoggedInItemHasBeenSet = true;
        }
    }

    public bool UserIsLoggedIntoStafftimer
    {
        get
        {
            // False only when the lookup has run and found nothing; in every other case the flag
            // becomes true.
            if (_userIsLoggedIntoStafftimer == null)
                if (StaffTimerLoggedInItem == null && _staffTimerLoggedInItemHasBeenSet == true)
                    _userIsLoggedIntoStafftimer = false;
                else
                    _userIsLoggedIntoStafftimer = true;

            return (bool)_userIsLoggedIntoStafftimer;
        }
        set { _userIsLoggedIntoStafftimer = value; }
    }
}
