/*
 * Exposes a static page method that records acceptance of the terms through CompanyManager and
 * returns an object with MessageCode and Message.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Ixnerix.BusinessLogic;
using System.Web.Services;

public partial class Ajax_V2_TermsAndConditionDialog : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    [WebMethod]
    public static object AcceptTermsAndCondition()
    {

        // A false result gives MessageCode -1 with a retry message; success gives 0.
        if (!CompanyManager.Instance.AcceptTermsAndCondition())
            return new { MessageCode = -1, Message = "Kunde inte signera avtalet. Försök igen och kontakta support@vendor.example om problemet kvarstår" };

        return new { MessageCode = 0, Message = "Villkoren är accepterade." };
    }
}
