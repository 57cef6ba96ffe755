/*
 * Shows the signed-in user's flex balance in minutes only when the company's flex setting exists
 * and is on, a flex record exists and the user's HasFlex flag is set. In every other case the
 * usingFlexTime block is hidden.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Ixnerix.BusinessLogic;

public class ctrl_user_ctrlFlexTime : System.Web.UI.UserControl
{
    protected Label lblFlexTime;
    protected HtmlGenericControl usingFlexTime;

    protected void Page_Load(object sender, EventArgs e)
    {
        UserManger um = new UserManger();
        var user = um.RetriveUser(IxbeDex.CurrentUser.User.pkId, true);
        var flextime = um.GetFlexTimeByUserId(user.pkId);

        CompanyManager cm = CompanyManager.Instance;
        var currentCompany = IxbeDex.CurrentCompany.GetCompany();
        // A missing setting row is treated the same as a switched-off one.
        var flexSetting = cm.GetCompanySettingsMappingByCompanyIdAndSettingId(currentCompany.pkId, (int)Ixnerix.Common.Constants.CompanySettings.UseFlexSaldo);
        bool overriden = false;

        if (user != null)
            overriden = user.HasFlex;

        if (flexSetting != null && flextime!=null)
        {
            if (flexSetting.val_bool == true)
            {
                if (overriden)
                {
                    usingFlexTime.Visible = true;

                    int flexSaldo = flextime.flexSaldo;
                    lblFlexTime.Text = String.Format("Ditt totala flexsaldo: {0} minuter.", flexSaldo);
                    // Returning here skips the hiding step at the end of the method.
                    return;
                }
            }
        }
        usingFlexTime.Visible = false;
    }
}
