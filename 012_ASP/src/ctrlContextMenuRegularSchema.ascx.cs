/*
 * Code-behind for a regular-schema context menu whose methods return the CSS display values
 * "block" or "none" for the markup, one per menu feature. Each one decides from the IsOwnerSchema
 * and CanEditOwnEvents flags, a company setting read through CompanyManager, or the schema for
 * CurrentState.SelectedSchema and its owner mappings through SchemaManager. Nothing is cached, so
 * each call queries again.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Ixnerix.Common;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;

public partial class ctrl_ContextMenu_ctrlContextMenuRegularSchema : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }
    public string IsSchemaOwnerDisplay()
    {
        if (IsOwnerSchema || CanEditOwnEvents)
            return "block";

        return "none";
    }
    /// <summary>
    /// The company's DisplayMessages flag is checked first; when it is off, the entry is hidden
    /// even for owners.
    /// </summary>
    public string IsSchemaOwnerAndMsgEnabledDisplay()
    {
        if (IxbeDex.CurrentCompany.DisplayMessages)
            if (IsOwnerSchema || CanEditOwnEvents)
                return "block";

        return "none";
    }
    /// <summary>
    /// Unlike IsSchemaOwnerDisplay, this ignores CanEditOwnEvents, so only owners see these
    /// entries.
    /// </summary>
    public string IsSchemaOwnerDisplayAbs()
    {
        if (IsOwnerSchema)
            return "block";

        return "none";
    }
    public string IsGiveEventActive()
    {
        // Both the schema's GiveEvent flag and a user level of exactly 100 are required, so a user
        // at level 500 gets "none".
        if (SchemaManager.Instance.GetSchema(CurrentState.SelectedSchema).GiveEvent && IxbeDex.CurrentUser.User.UserLevel == 100)
            return "block";
        else
            return "none";
    }

    public string IsSickLeaveActive()
    {
        tblCompanySettingsMapping CompanySettingsMapping = CompanyManager.Instance.GetCompanySettingsMappingByCompanyIdAndSettingId(IxbeDex.CurrentCompany.GetCompany().pkId, (int)Constants.CompanySettings.SickLeave);
        // A missing mapping or an unset val_bool counts as off.
        if (CompanySettingsMapping != null && CompanySettingsMapping.val_bool.HasValue && CompanySettingsMapping.val_bool.Value)
            return "block";
        else
            return "none";
    }

    public string IsGhostEventsActive()
    {
        tblSchema currentSchema = SchemaManager.Instance.GetSchema(CurrentState.SelectedSchema);

        // Ghost events need both the schema's AllowGhostEvents flag and ownership;
        // CanEditOwnEvents alone is not enough.
        if (currentSchema.AllowGhostEvents && IsOwnerSchema)
            return "block";
        else
            return "none";
    }

    /// <summary>
    /// Only this method catches exceptions; any failure is logged through DBErrorLog, and the
    /// method then returns "none".
    /// </summary>
    public string CanChangeJobRequest()
    {
        try
        {

            tblCompanySettingsMapping CompanySettingsMapping = CompanyManager.Instance.GetCompanySettingsMappingByCompanyIdAndSettingId(IxbeDex.CurrentCompany.GetCompany().pkId, (int)Constants.CompanySettings.CanChangeJobRequest);
            if (CompanySettingsMapping != null && CompanySettingsMapping.val_bool.HasValue && CompanySettingsMapping.val_bool.Value)
                return "block";
            else
                return "none";
        }
        catch (Exception ex)
        {
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), GetType().FullName, "CanChangeJobRequest", ex, new object[0]);
        }

        return "none";
    }

    public string CanMoveToNeeds()
    {
        tblSchema currentSchema = SchemaManager.Instance.GetSchema(CurrentState.SelectedSchema);
        // The method looks for the current user's owner entry and shows the item only when that
        // entry has CanMoveOwnEventToNeeds set to true.
        List<tblSchemaOwnerMapping> tempUserList = SchemaManager.Instance.GetOwnerStatusFromSchemaId(currentSchema.pkId);
        foreach (tblSchemaOwnerMapping owner in tempUserList)
            if (owner.fkUserId == IxbeDex.CurrentUser.User.pkId)
            {
                if (owner.CanMoveOwnEventToNeeds == true)
                    return "block";
            }

        return "none";
    }

    public string CanSplitEvents()
    {
        tblSchema currentSchema = SchemaManager.Instance.GetSchema(CurrentState.SelectedSchema);
        List<tblSchemaOwnerMapping> tempUserList = SchemaManager.Instance.GetOwnerStatusFromSchemaId(currentSchema.pkId);
        // The split check works the same way, using CanSplitOwnEvents on the current user's owner
        // entry.
        foreach (tblSchemaOwnerMapping owner in tempUserList)
            if (owner.fkUserId == IxbeDex.CurrentUser.User.pkId)
            {
                if (owner.CanSplitOwnEvents == true)
                    return "block";
            }

        return "none";
    }

    public string CanSeeInfo()
    {
        tblCompanySettingsMapping CompanySettingsMapping = CompanyManager.Instance.GetCompanySettingsMappingByCompanyIdAndSettingId(IxbeDex.CurrentCompany.GetCompany().pkId, (int)Constants.CompanySettings.SeeContactInfo);
        if (CompanySettingsMapping != null && CompanySettingsMapping.val_bool.HasValue && CompanySettingsMapping.val_bool.Value)
            return "block";

        return "none";
    }


    public string IsOvertimeActiveAndAvailable()
    {
        // The method always returns "none", whatever the user or the settings.
        return "none";
    }

    /// <summary>
    /// Both flags default to false, so until they are set, every owner-dependent method returns
    /// "none".
    /// </summary>
    public bool IsOwnerSchema { get; set; }
    public bool CanEditOwnEvents { get; set; }
}
