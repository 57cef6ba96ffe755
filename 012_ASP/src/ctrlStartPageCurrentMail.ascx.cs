/*
 * Start-page tile that, when the company shows messages, fetches the user's new-mail count and
 * shows the enabled panel in place of the disabled one. When messages are off, both panels keep
 * their declared visibility.
 */
using System;
using System.Globalization;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;

public partial class ctrl_Messages_CtrlStartPageCurrentMail : System.Web.UI.UserControl
{
    public string NewMessages = "";
    public string NewMail = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (IxbeDex.CurrentCompany.DisplayMessages)
        {
            GetNewMassages();
            divMsgEnabled.Visible = true;
            divMsgDisabled.Visible = false;
        }
    }

    private void GetNewMassages()
    {
        int msgCount = MessageManager.Instance.GetNewMailCount(IxbeDex.CurrentUser.User.pkId);

        // A count above zero fills NewMessages with the invariant-culture number and NewMail with
        // icon markup; a count of zero leaves both empty.
        if (msgCount > 0)
        {
            NewMessages = msgCount.ToString(CultureInfo.InvariantCulture);
            NewMail = "<i class=\"sprite sprite-new\" style=\"float:right\"></i>";
        }
    }
}
