/*
 * Start-page warning that shows its placeholder only when the company displays messages and the
 * user has new mail, and picks a singular or plural word to match the count.
 */
using System;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;

public partial class ctrl_Messages_ctrlStartPageNewMailWarning : System.Web.UI.UserControl
{
    public int NewMessageCount = 0;
    public string NewWord = "nya";

    protected void Page_Load(object sender, EventArgs e)
    {
        // The count is fetched on every load, even when messages are disabled.
        NewMessageCount = GetNewMassages();

        if (IxbeDex.CurrentCompany.DisplayMessages && NewMessageCount > 0)
        {
            // A count of 1 gets the singular word; any other positive count, such as 3, keeps the
            // default plural.
            if (NewMessageCount == 1)
            {
                NewWord = "nytt";
            }
            phMsgExist.Visible = true;
        }
    }

    private int GetNewMassages()
    {
        return MessageManager.Instance.GetNewMailCount(IxbeDex.CurrentUser.User.pkId);
    }
}
