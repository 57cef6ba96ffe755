/*
 * Loads the Swedish ("sv") FAQ list and binds it to two repeaters, one for shortcuts and one for
 * full entries. GetDisplayStatusTab returns a CSS display value, so a tab appears only for users
 * at or above a given level.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;

public partial class ctrl_support_ctrlFaq : System.Web.UI.UserControl
{
    protected ctrl_manual_ctrlManualSchemaUser ucctrlManualSchemaUser;
    protected ctrl_manual_ctrlManualUserTimeReport ucctrlManualUserTimeReport;
    protected ctrl_manual_ctrlManualSubscribeCalendar ctrlManualSubscribeCalendar;
    protected ctrl_manual_ctrlManualForeword ucctrlManualForeword2;
    protected ctrl_manual_ctrlManualSchemaAdmin ucctrlManualSchemaAdmin;
    protected ctrl_manual_ctrlManualEditEventType CtrlManualEditEventType1;
    protected ctrl_manual_ctrlManualRepeatEvent CtrlManualRepeatEvent1;
    protected ctrl_manual_ctrlManualRepeatUser CtrlManualRepeatUser1;
    protected ctrl_manual_ctrlManualForeword ucctrlManualForeword;
    protected ctrl_manual_ctrlManualDynamicEconomy ucctrlManualDynamicEconomy;
    protected ctrl_manual_ctrlManualSalary ucctrlManualSalary;
    protected ctrl_manual_ctrlManualSchemaAdmin ucctrlManualSchemaAdmin2;
    protected ctrl_manual_ctrlManualEditEventType ucctrlManualEditEventType;
    protected ctrl_manual_ctrlManualUser ucctrlManualUser;
    protected ctrl_manual_ctrlManualUserGroup ucctrlManualUserGroup;
    protected ctrl_manual_ctrlManualStation ucctrlManualStation;
    protected ctrl_manual_ctrlManualSchema ucctrlManualSchema;
    protected ctrl_manual_ctrlManualRepeatEvent ucctrlManualRepeatEvent;
    protected ctrl_manual_ctrlManualRepeatUser ucctrlManualRepeatUser;
    protected ctrl_manual_ctrlManualTimebank ucctrlManualTimebank;
    protected ctrl_manual_ctrlManualAttestTimes ucctrlManualAttestTimes;
    protected Repeater repShortCut;
    protected Repeater repFaq;

    /// <summary>
    /// Cached per control instance, so both repeaters share a single SupportManager call.
    /// </summary>
    private List<tblFaq> _faqList;

    public List<tblFaq> FaqList
    {
        get
        {
            if (_faqList == null)
                _faqList = SupportManager.Instance.GetFaqList("sv");

            return _faqList;
        }
    }

    /// <summary>
    /// Binds on every load, postbacks included, so the list is fetched again on each request.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        repShortCut.DataSource = FaqList;
        repShortCut.DataBind();

        repFaq.DataSource = FaqList;
        repFaq.DataBind();
    }
    /// <summary>
    /// Returns "list-item" when the user's level is at least the given level. For example, a
    /// level-500 user asked for 400 gets "list-item", and a level-100 user gets "none". A missing
    /// user or a null level also gives "none".
    /// </summary>
    public string GetDisplayStatusTab(int level)
    {
        if (IxbeDex.CurrentUser.User != null)
            if (IxbeDex.CurrentUser.User.UserLevel != null)
                if (IxbeDex.CurrentUser.User.UserLevel.Value >= level)
                    return "list-item";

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
