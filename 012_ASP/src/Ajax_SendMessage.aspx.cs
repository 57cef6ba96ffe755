/*
 * Lets signed-in users compose messages. OnLoad ends the response for unauthenticated requests,
 * and Page_Load configures the send control from the query string. The SendMail page method stores
 * one internal mail per recipient through MessageManager. When SMS or email is ticked, it also
 * forwards each message to the recipients found in the company's user list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.SessionState;
using Ixnerix.BusinessLogic;
using Ixnerix.Common;
using Ixnerix.DataAccessLayer;
using Ixnerix.MessageSystem;
using MessageManager = Ixnerix.BusinessLogic.MessageManager;


public partial class Ajax_SendMessage : System.Web.UI.Page, IRequiresSessionState
{
    
    protected override void OnLoad(EventArgs e)
    {
        // Checked ahead of base.OnLoad, which raises the Load event, so Page_Load never runs for
        // an anonymous request.
        if (!Request.IsAuthenticated)
            Response.End();          

        base.OnLoad(e);
    }

    protected void Page_Load(object sender, EventArgs e)
    {       
        GlobalFunctions.AjaxUserLoggedOutMessage("../");
        Response.Cache.SetNoStore();

        string replyId = Request.QueryString["replyId"];
        string sendByAjax = Request.QueryString["sendByAjax"];
        string usersToSendMailTo = Request.QueryString["usersToSendMailTo"];

        // A reply hides the recipient picker and hands the replied-to id to the control.
        if (!String.IsNullOrEmpty(replyId))
        {
            CtrlSendMsg1.ShowRecipents = false;
            CtrlSendMsg1.ReplyId = replyId;

        }

        // Recipients from usersToSendMailTo are used only when sendByAjax is also present.
        if (!String.IsNullOrEmpty(sendByAjax))
        {
            CtrlSendMsg1.SendAsAjax = true;
            if (!String.IsNullOrEmpty(usersToSendMailTo))
                CtrlSendMsg1.UsersToSendMailTo = usersToSendMailTo;
        }


    }

    [System.Web.Services.WebMethod]
    public static bool SendMail(string[] recipents, string replyId, string subject, 
        string body, string cbSendSms, string cbSendEmail)
    {
        var returnValue = false;
        List<tblUsers> usersInTheSystem = new List<tblUsers>();
        var msgMgr = MessageManager.Instance;
        var uManager = new UserManger();

        tblUsers user = null;

        bool sendSms = false;
        bool sendEmail = false;
        
        // Any non-empty string, whatever its text, turns an option on.
        if (!String.IsNullOrEmpty(cbSendSms))   sendSms = true;
        if (!String.IsNullOrEmpty(cbSendEmail)) sendEmail = true;

        // Nothing is sent and false is returned unless a subject exists and there are recipients
        // or a reply id; an empty recipient array with a null reply id also returns false.
        if((recipents != null &&
            recipents.Count() != 0) ||
            replyId != null)
            if (subject != null)
            {
                // True only records that sending was attempted; the outcomes of the individual
                // sends are not checked.
                returnValue = true;

                // With no recipient list, the reply id becomes the sole target.
                if (recipents == null || recipents.Length == 0)
                {
                    recipents = new string[1];
                    recipents[0] = replyId;
                }


                //Get users in the system, if mail is to be sent
                if (sendSms || sendEmail)
                    usersInTheSystem = uManager.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "");

                foreach (var userId in recipents)
                {
                    Mail mail = new Mail();
                    // The stored internal mail gets HTML-encoded text, while the SMS and email
                    // below use the raw subject and body.
                    mail.Subject = HttpUtility.HtmlEncode(subject);
                    mail.Body = HttpUtility.HtmlEncode(body);
                    mail.fkUserIdFrom = IxbeDex.CurrentUser.User.pkId;
                    mail.fkUserIdTo = userId;
                    mail.SendDate = DateTime.Now;

                    //Send "Message in the system"
                    msgMgr.SendMail(mail);

                    //Send sms and/or email 
                    if (sendSms || sendEmail)
                    {
                        // Recipients missing from the company list still get the internal mail but
                        // no SMS or email.
                        user = usersInTheSystem.Find(u => u.pkId == userId);

                        if (user != null)
                        {
                            var message = msgMgr.GenerateMessageObjectForSending(
                                user.tblUsersExtended.First().cellPhone,
                                subject,
                                body,
                                MessageManager.MessageTypesId.INTERNAL_MSG,
                                IxbeDex.CurrentUser.CompanyId,
                                user.Email);

                            var fullName = IxbeDex.CurrentUser.User.FullName;
                            msgMgr.SendMessageNoCallback(message, sendEmail, sendSms, fullName);
                        }
                    }
                }                
            }

        return returnValue;
    }
}
