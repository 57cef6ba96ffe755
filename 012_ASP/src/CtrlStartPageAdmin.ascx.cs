/*
 * Decides which panels and sub-controls the admin start page shows. OnInit hands one lazily loaded
 * staff-timer login record to the two staff-timer controls before they load. Page_Load then sets
 * module links from company settings, shows the trial info for wizard-status companies, and
 * toggles the staff-timer controls. It also starts the setup guide for new high-level users and
 * finally sets panels by user level. The public string fields and the string-returning methods
 * supply values such as day counts, "true"/"false" and CSS display values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MELVALIN.Site;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic;
using System.Configuration;
using System.Web.UI.HtmlControls;
using System.Globalization;
using Ixnerix.Common;
using Ixnerix.BusinessLogic.StaffTimer;

public partial class ctrl_CtrlStartPageAdmin : System.Web.UI.UserControl
{
    #region Fields

    /// <summary>
    /// Static, so a single UserManger instance is shared by every instance of this control and by
    /// every request.
    /// </summary>
    public static UserManger um = new UserManger();

    #endregion

    public string TextId = "ctrl_CtrlStartPageAdmin";
    public string Text = "";
    public string Text2 = "";
	public string Text2Id = "";
    /// <summary>
    /// Keeps the default "14" unless DisplayWizardInfo finds a wizard-status company with an
    /// activeToDate.
    /// </summary>
    public string ActiveDays = "14";
    public string UserDetails = "";

    /// <summary>
    /// Separates "not looked up yet" from "looked up and got null", so a user with no staff-timer
    /// record is queried only once per control instance.
    /// </summary>
    private bool _staffTimerLoggedInItemHasBeenSet = false;
    private tblStaffTime _staffTimerLoggedInItem;

    protected ctrl_user_ctrlFlexTime ctrlFlexTime;
    protected ctrl_user_ctrlOvertime ctrlOvertime;
    protected ctrl_Messages_ctrlStartPageNewMailWarning ctrlStartPageNewMailWarning;
    protected ctrl_StaffTimer_CtrlStaffTimerLoginWarning CtrlStaffTimerLoginWarning1;
    protected ctrl_StaffTimer_CtrlStaffTimerSignInOutCurrentUser CtrlStaffTimerSignInOutCurrentUser2;
    protected ctrl_schema_ctrlStartPageCurrentEvents ctrlStartPageCurrentEvents1;
    protected HtmlGenericControl linkTimereport;
    protected ctrl_Messages_CtrlStartPageCurrentMail CtrlStartPageCurrentMail1;
    protected HtmlGenericControl divEconomyLinkContainer;
    protected PlaceHolder pnlEconomy;
    protected PlaceHolder pnlAdmin;
    protected PlaceHolder pnlBoss;
    protected ctrl_manual_ctrlManualForeword ucctrlManualForeword;
    protected Panel pnlManualForeword;
    protected PlaceHolder phUserDetails;
    protected PlaceHolder phAutoStartGuide;
    protected PlaceHolder phWizardCompanyInfo;
    protected ctrl_news_ctrlNewsFromIxnerix ctrlNewsFromIxnerix1;
    protected Panel pnlNewsFromResursbokning;

    #region Event Handlers
    /// <summary>
    /// Runs before the children's Page_Load, so both staff-timer controls already hold the record
    /// when they load. The first property read performs the lookup, and the second read reuses it.
    /// </summary>
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        this.CtrlStaffTimerLoginWarning1.StaffTimerLoggedInItem = this.StaffTimerLoggedInItem;
        this.CtrlStaffTimerSignInOutCurrentUser2.StaffTimerLoggedInItem = this.StaffTimerLoggedInItem;
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        DisplayModules();

        DisplayWizardInfo();
        
        SetStaffTimerStatus();

        tblUsers user;
        // The guide check also loads the user record. User details are considered only when the
        // guide auto-starts.
        if (CheckIfGuideShouldAutoStart(out user))
        {
            AutoStartGuide();
            CheckIfShowUserDetails(user);
        }

        // Level-based visibility is applied after the staff-timer and guide steps; it touches only
        // the role panels.
        SetModuleVisibilityBasedOnUserLevel();

        SetTextBoxes();
    }

    private void CheckIfShowUserDetails(tblUsers user)
    {
        // bool.Parse throws if WizardRequirePassword is missing or is not "true" or "false".
        // Details are shown only when the setting is false and a user was loaded.
        bool showDets = bool.Parse(ConfigurationManager.AppSettings["WizardRequirePassword"]);

        if (!showDets && user != null)
        {
            ShowUserDetails(user);
        }
    }

    private void ShowUserDetails(tblUsers user)
    {
        phUserDetails.Visible = true;
    }

    private void DisplayModules()
    {
        divEconomyLinkContainer.Visible = IxbeDex.CurrentCompany.DisplayEconomics;

        linkTimereport.Visible = IxbeDex.CurrentCompany.DisplayTimeReport;
    }

    private void DisplayWizardInfo()
    {
        // A null company skips the wizard info entirely, leaving ActiveDays at its default.
        tblCompany currComp = IxbeDex.CurrentCompany.GetCompany();

        if (currComp != null)
        {
            if (IsCompanyWizard(currComp))
            {
                phWizardCompanyInfo.Visible = true;
                SetActiveToDate(currComp);
            }
        }

        
    }

    // This determines wheater to show the terms and condition or not. 
    public string DisplayTermsAndCondition()
    {
        tblCompany currComp = IxbeDex.CurrentCompany.GetCompany();

        if(currComp != null)
        {
            int? userLevel = Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser().UserLevel;

            if (userLevel > 400 && userLevel != null)
            {
                List<pLatestTermsAndConditionVSCompany> latesttsc = CompanyManager.Instance.GetLatestTermsAndConditionVSCompany(currComp.pkId);

                if (!latesttsc.Any())
                    return "false";

                int? compVersion = latesttsc.First().CompanyVersion;
                int? latestVersion = latesttsc.First().LatestVersion;

                if (compVersion < latestVersion && compVersion != null && latestVersion != null)
                    return "true";
            }
        }


        return "false";
    }

    private void SetActiveToDate(tblCompany currComp)
    {
        if (currComp.activeToDate != null)
        {
            DateTime compActiveTo = currComp.activeToDate.Value;
            DateTime now = DateTime.Now;

            // Subtracting today's midnight ignores the current time of day. An end date five days
            // ahead at noon gives 5 days 12 hours, so Days is 5. A past end date gives a negative
            // count.
            var dayDiff  = compActiveTo - now.Date;
            int activeDays = dayDiff.Days;

            // Anything above 30 is shown as the text "minst 30" instead of the exact number.
            if (activeDays > 30)
            {
                ActiveDays = "minst 30";
            }
            else
            {
                ActiveDays = activeDays.ToString(CultureInfo.InvariantCulture);
            }
        }
    }

    private bool IsCompanyWizard(tblCompany currComp)
    {
        // Status value 1 is the only value treated as wizard.
        return currComp.status == 1;
    }

    private void SetTextBoxes()
    {


    }

    private void SetModuleVisibilityBasedOnUserLevel()
    {
        // Switches on the nullable level. A null level, or any level other than 500, 400 or 100,
        // leaves the panels as the markup set them. Level 100 does not change pnlManualForeword.
        switch (IxbeDex.CurrentUser.User.UserLevel)
        {
            case 500:
                pnlAdmin.Visible = true;
                pnlEconomy.Visible = true;
                pnlBoss.Visible = false;
                pnlNewsFromResursbokning.Visible = true;
                pnlManualForeword.Visible = true;

                break;
            case 400:
                pnlAdmin.Visible = false;
                pnlEconomy.Visible = false;
                pnlBoss.Visible = true;
                pnlNewsFromResursbokning.Visible = true;
                pnlManualForeword.Visible = true;
                break;

            case 100:
                pnlAdmin.Visible = false;
                pnlEconomy.Visible = false;
                pnlBoss.Visible = false;
                pnlNewsFromResursbokning.Visible = false;
                break;
            default:
                break;
        }
    }

    private void AutoStartGuide()
    {
        phAutoStartGuide.Visible = true;
    }

    private bool CheckIfGuideShouldAutoStart(out tblUsers user)
    {
        // The user is loaded even when the method returns false; the out value is used by the
        // caller only on true.
        user = um.RetriveUser(IxbeDex.CurrentUser.User.pkId, true);

        // The guide starts for a level of 400 or above when no SchemaSetup cookie exists and the
        // user's LoginCount is below 2, that is 0 or 1.
        if (IxbeDex.CurrentUser.User.UserLevel >= 400 && IxbeDex.CurrentUser.User.UserLevel != null)
        {
            HttpCookie myCookie = Request.Cookies["SchemaSetup"];

            if (myCookie == null && user != null && user.LoginCount < 2)
            {
                return true;
            }
        }

        return false;
    }
    #endregion

    #region StaffTimer
    private void SetStaffTimerStatus()
    {
        // Reads company settings mapping 7 for the current company. A null mapping or a null
        // val_bool counts as false.
        var csm = CompanyManager.Instance.GetCompanySettingsMappingByCompanyIdAndSettingId(IxbeDex.CurrentCompany.GetCompany().pkId, 7);

        // The staff-timer controls show when either the cookie is present and the company displays
        // the staff timer, or setting 7 is true. Otherwise both are hidden.
        if ((Request.Cookies.Get(Constants.IXNERIX_STAFFTIMER_COOKIE_NAME) != null && IxbeDex.CurrentCompany.DisplayStaffTimer == true) 
            || (csm != null && csm.val_bool != null && csm.val_bool.Value == true))
        {
            this.CtrlStaffTimerSignInOutCurrentUser2.Visible = true;
            this.CtrlStaffTimerLoginWarning1.Visible = true;
        }
        else
        {
            this.CtrlStaffTimerSignInOutCurrentUser2.Visible = false;
            this.CtrlStaffTimerLoginWarning1.Visible = false;
        }
    }

    /// <summary>
    /// Lazily loads the signed-in user's staff-timer record through Manager.IsUserLoggedIn. With no
    /// current user, the getter returns null and the lookup can be tried again on a later read.
    /// </summary>
    public tblStaffTime StaffTimerLoggedInItem
    {

        get
        {
            if(_staffTimerLoggedInItem == null)
            {
                if (_staffTimerLoggedInItemHasBeenSet == false && IxbeDex.CurrentUser.User != null)
                {
                    _staffTimerLoggedInItem = Manager.Instance.IsUserLoggedIn(IxbeDex.CurrentUser.User.pkId);
                    _staffTimerLoggedInItemHasBeenSet = true;
                }
            }

            return _staffTimerLoggedInItem;
        }
        set 
        { 
            // Assigning, even null, marks the value as set, so the getter never overwrites it with
            // a lookup.
            _staffTimerLoggedInItem = value;
            _staffTimerLoggedInItemHasBeenSet = true;
        }
    }


    #endregion

    public string Information()
    {
        // Returns "block" only for the company whose key equals this fixed id, and "none" for
        // every other company.
        if (IxbeDex.CurrentCompany.GetCompany().pkId == "7322e715-06af-4d8a-877d-93d4ac88d1eb")
            return "block";
        else
            return "none";
    }

    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }
}
