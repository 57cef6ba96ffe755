/*
 * Shows the current user's overtime balance in minutes only when the company's UseOvertime setting
 * exists, its flag is true and an overtime record exists. A missing setting, a null flag, a false
 * flag or no overtime record all fall through and hide the panel.
 */
using System;
using System.Web;
using System.Web.UI;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;

public partial class ctrl_user_ctrlOvertime : System.Web.UI.UserControl
{
    #region Init and Load

    protected void Page_Load(object sender, EventArgs e)
    {
        var userManager = new UserManger();
        
        WebUser user = IxbeDex.CurrentUser.User;

        var overtime = userManager.RetrieveOvertimeByUserId(user.pkId, 0);

        var companyManager = CompanyManager.Instance;

        var company = IxbeDex.CurrentCompany.GetCompany();

        tblCompanySettingsMapping settingsMapping = companyManager.GetCompanySettingsMappingByCompanyIdAndSettingId(company.pkId, (int)Ixnerix.Common.Constants.CompanySettings.UseOvertime);

        if (settingsMapping != null)
        {
            if (overtime != null && settingsMapping.val_bool != null)
            {
                if (settingsMapping.val_bool.Value == true)
                {
                    usingOvertime.Visible = true;
                    int totalAll = overtime.saldo;
                    lblOvertime.Text = String.Format("Din totala komptid: {0} minuter.", totalAll);
                    // Returning here skips the line below that hides the panel.
                    return;
                }
            }
        }

        usingOvertime.Visible = false;
    }   
    #endregion
}
