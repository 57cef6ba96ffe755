/*
 * Chooses which sign-in, sign-out and break panels show for the current user. When the company
 * displays the staff timer and a user exists, Page_Load gets the open staff-time row through the
 * cached properties. It asks whether that row is on a break, then sets each panel from the
 * logged-in flag, ShowAutoScripts and the cookie's breaks value. Otherwise the control hides
 * itself. ShowAutoScripts swaps the manual buttons for the script panels.
 */
using System;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Ixnerix.BusinessLogic;
using Ixnerix.BusinessLogic.StaffTimer;
using Ixnerix.DataAccessLayer;

public partial class ctrl_StaffTimer_CtrlStaffTimerSignInOutCurrentUser : System.Web.UI.UserControl
{
    /// <summary>
    /// Lets a null lookup result be cached; the setter also sets it.
    /// </summary>
    private bool _staffTimerLoggedInItemHasBeenSet;

    private tblStaffTime _staffTimerLoggedInItem;

    private bool? _userIsLoggedIntoStafftimer;

    /// <summary>
    /// Id of the open staff-time row; it stays empty when the user is not clocked in, and the empty
    /// id is still passed to the break check.
    /// </summary>
    public string StaffTimeId = "";
    protected DefaultProfile Profile { get { return (DefaultProfile)Context.Profile; } }
    protected ASP.global_asax ApplicationInstance { get { return (ASP.global_asax)Context.ApplicationInstance; } }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (IxbeDex.CurrentCompany.DisplayStaffTimer && IxbeDex.CurrentUser.User != null)
        {
            var phVisible = false;

            if (UserIsLoggedIntoStafftimer && StaffTimerLoggedInItem != null)
                StaffTimeId = StaffTimerLoggedInItem.pkId;

            var userIsOnBreak = IsOnStaffTimerBreak(StaffTimeId);

            // phVisible is false, so both quick panels stay hidden.
            phQuickLogin.Visible = phVisible;
            phQuickLogout.Visible = phVisible;
            phLoggedIn.Visible = UserIsLoggedIntoStafftimer && !ShowAutoScripts;
            phNotLoggedIn.Visible = !UserIsLoggedIntoStafftimer && !ShowAutoScripts;
            phStaffTimerAutoScripts.Visible = ShowAutoScripts;
            phUserIsLoggedInScripts.Visible = UserIsLoggedIntoStafftimer && ShowAutoScripts;
            phUserNotLoggedInScripts.Visible = !UserIsLoggedIntoStafftimer && ShowAutoScripts;
            phStaffTimerButtons.Visible = !ShowAutoScripts;
            divStaffTimerBreak.Visible = AllowStaffTimeBreaks();
            phBreakStart.Visible = !userIsOnBreak;
            phBreakEnd.Visible = userIsOnBreak;
        }
        else
            Visible = false;
    }

    public bool ShowAutoScripts { get; set; }

    public tblStaffTime StaffTimerLoggedInItem
    {
        get
        {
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
            // False only when the lookup has run and returned null; otherwise true.
            if (!_userIsLoggedIntoStafftimer.HasValue)
                if (StaffTimerLoggedInItem == null && _staffTimerLoggedInItemHasBeenSet == true)
                    _userIsLoggedIntoStafftimer = false;
                else
                    _userIsLoggedIntoStafftimer = true;

            return _userIsLoggedIntoStafftimer.Value;
        }
        set { _userIsLoggedIntoStafftimer = value; }
    }

    /// <summary>
    /// Reads breaks from the staff-timer cookie; a missing or non-boolean value leaves the TryParse
    /// result false.
    /// </summary>
    public bool AllowStaffTimeBreaks()
    {

        var allowBreaks = new GlobalFunctions().GetSpecificValueFromStaffTimerCookie("breaks");
        var parsed = Boolean.TryParse(allowBreaks, out bool allowPause);
        return allowPause;
    }

    /// <summary>
    /// Only a result of 1 counts as being on a break.
    /// </summary>
    public bool IsOnStaffTimerBreak(string staffTime)
    {
        var result = Manager.Instance.IsOnStaffTimerBreak(staffTime);
        return (result == 1);
    }
}
