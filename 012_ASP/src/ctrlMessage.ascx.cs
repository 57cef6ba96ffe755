/*
 * Backs a messaging panel that lists the current user's received and sent internal mails, shows
 * one mail, sends new ones and runs single or bulk deletes. The first GET clears the reading pane
 * and binds both lists. Every later action arrives as a postback string that RaisePostBackEvent
 * routes to a handler, and each handler calls the message manager and then rebinds through
 * LoadMails. The inbox, sent and company user lists are fetched lazily and kept in fields only for
 * the current request, because the control object is rebuilt on each request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using Ixnerix.MessageSystem;
using MessageManager = Ixnerix.BusinessLogic.MessageManager;

public partial class ctrl_Messages_CtrlInbox : System.Web.UI.UserControl, IPostBackEventHandler {
    private readonly MessageManager mManager = MessageManager.Instance;
    private readonly UserManger uManager = new UserManger();
    /// <summary>
    /// Per-request caches filled on first use; null means either not fetched yet or that the
    /// manager returned null.
    /// </summary>
    private List<tblUsers> _users;
    private List<Ixnerix.MessageSystem.Mail> _mailList;
    private List<Ixnerix.MessageSystem.Mail> _sentMailList;

    /// <summary>
    /// These are set while a postback is handled and go back to these defaults on the next request,
    /// since nothing here stores them in view state.
    /// </summary>
    public string CurrentReplyId = "";
    public string CurrentMailId = "";
    public string Subject = "";
    public string WhereClick = "";

    /// <summary>
    /// On postbacks the lists are not bound here; the handler raised by the postback rebinds them
    /// after it has changed data.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e) {
        if (!IsPostBack) {
            Clear();
            LoadMails();
        }
    }

    /// <summary>
    /// Loads the company's users once per request and shares this cache with GetNameFromId.
    /// </summary>
    public List<tblUsers> Users {
        get { return _users ?? (_users = uManager.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "")); }
    }

    public List<Mail> MailList {
        get {
            // Newest first, leaving out mails the receiver has deleted; the null-conditional
            // yields null rather than an empty list when the manager returns null.
            if (_mailList == null)
                _mailList = mManager.GetUserMailSubject(IxbeDex.CurrentUser.User.pkId, (int)MessageManager.SortOrder.Descending)?.Where(m => !m.IsDeletedReceiver).ToList();

            return _mailList;
        }
    }

    public List<Mail> SentMailList {
        get {
            // Same pattern as MailList, but for mails the user has sent, dropping those the sender
            // has deleted.
            if (_sentMailList == null)
                _sentMailList = mManager.GetUserMailSent(IxbeDex.CurrentUser.User.pkId, (int)MessageManager.SortOrder.Descending)?.Where(m => !m.IsDeletedSender).ToList();
            return _sentMailList;
        }
    }

    private void LoadMails() {
        repMailList.DataSource = MailList;
        repMailList.DataBind();

        repListMail.DataSource = SentMailList;
        repListMail.DataBind();

        // The check uses the bound item counts, so a null data source also produces the empty-list
        // text.
        if (repMailList.Items.Count == 0)
            lblNoMsg.Text = "Du har inga meddelanden.";
        if (repListMail.Items.Count == 0)
            lblNoSentMsg.Text = "Du har inga skickade meddelanden.";
    }

    /// <summary>
    /// Clear runs first, so a mail that cannot be found leaves the default text instead of the
    /// previously shown mail.
    /// </summary>
    private void ReadMail(string pkId) {
        Clear();
        CurrentMailId = pkId;
        // The mail is marked read before LoadMails first reads the inbox in this postback, so the
        // rebound list already shows the new read state.
        Mail mailObj = mManager.GetMailAndMarkAsRead(pkId);
        if (mailObj != null) {
            btnMailReply.Disabled = false; //Reply is now Enabled.

            string body = mailObj.Body;
            // Newlines become <br> so the body keeps its line breaks when it is rendered as HTML
            // in the label.
            if (body.Length > 0)
                body = mailObj.Body.Replace(Environment.NewLine, "<br>");

            lblDate.Text = mailObj.SendDate.ToString("yyyy-MM-dd HH:mm");
            lblBody.Text = body;
            Subject = mailObj.Subject;
            CurrentReplyId = mailObj.fkUserIdFrom;
            LoadMails();

            // The caller must set WhereClick first; if it holds neither value, the from/to label
            // is left unchanged.
            if (WhereClick=="inbox")
                lblToFrom.Text = "Från: " + GetNameFromId(mailObj.fkUserIdFrom);
            else
                if (WhereClick=="sent")
                    lblToFrom.Text = "Till: " + GetNameFromId(mailObj.fkUserIdTo);
        }
    }

    private void Clear() {
        lblBody.Text = "Inget meddelande valt";
        Subject = "Inget meddelande valt";
    }

    /// <summary>
    /// Resolves a user id against the company user list and fills the same cache as Users. An id
    /// that matches no user returns one fixed text, and a matched user without a first name returns
    /// another.
    /// </summary>
    public string GetNameFromId(object userId) {
        if (_users == null) _users = uManager.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "");
        var user = _users.FirstOrDefault(x => x.pkId.Equals(userId));
        if (user == null)
            return "Okänd";
        if (user.FirstName == null)
            return "Systemrobot";
        return user.FirstName + " " + user.LastName;
    }

    /// <summary>
    /// Reads the compose form directly from Request.Form. Nothing is sent unless a subject field is
    /// present and at least one of the two recipient fields is present.
    /// </summary>
    public void SendMail() {
        string toUser = Request.Form["cbUsersToAdd"];
        string recipents = Request.Form["hfRecipents"];
        string subject = Request.Form["tbSubject"];
        
        var isSms = false;
        var isEmail = false;

        if (!String.IsNullOrEmpty(Request.Form["cbSendSmsMsg"])) isSms = true;
        if (!String.IsNullOrEmpty(Request.Form["cbSendEmailMsg"])) isEmail = true;

        if ((toUser != null || recipents != null) && subject != null) {
            string bodyText = Request.Form["tbBody"];

            // The combo box field takes priority; the hidden recipients field is used only when
            // the combo box field is absent.
            if (toUser == null)
                toUser = recipents;

            // Recipients are comma-separated ids, and one mail is stored per id; for example,
            // "12,15" stores two mails with the same subject and body.
            string[] toUsers = toUser.Split(',');
            var messageManager = MessageManager.Instance;
            foreach (string userId in toUsers) {
                // Subject and body are HTML-encoded before they are stored, which keeps them inert
                // when ReadMail writes the body into a label.
                Mail mail = new Mail {
                    Subject = HttpUtility.HtmlEncode(subject),
                    Body = HttpUtility.HtmlEncode(bodyText),
                    fkUserIdFrom = IxbeDex.CurrentUser.User.pkId,
                    fkUserIdTo = userId,
                    SendDate = DateTime.Now,
                };
                mManager.SendMail(mail);

                if (isSms || isEmail) {

                    // SMS or email notices go only to recipients found in the company user list;
                    // recipients not in that list still get the stored mail.
                    tblUsers user = Users.Find(u => u.pkId == userId);
                    if (user != null) {
                        // Uses the phone number from the user's first extended record, the raw
                        // subject and the already encoded body.
                        MessageManager.EmailAndSms sms = messageManager.GenerateMessageObjectForSending(
                            user.tblUsersExtended.First().cellPhone,
                            subject, mail.Body, MessageManager.MessageTypesId.INTERNAL_MSG, IxbeDex.CurrentUser.CompanyId,
                            user.Email);

                        messageManager.SendMessage(sms, isEmail, isSms);
                    }
                }
            }
            // Redirecting to the same URL turns the post into a fresh GET that rebinds the lists
            // through Page_Load, so a browser reload does not resend the form; on .NET Framework
            // this call also ends the current request.
            Response.Redirect(Request.RawUrl);
        }
    }

    /// <summary>
    /// This action and the bulk actions below each change data, rebind both lists and then reset
    /// the reading pane, so no removed mail stays on screen.
    /// </summary>
    private void DeleteMail(string id) {
        mManager.DeleteMail(id);
        LoadMails();
        Clear();
    }

    private void MarkAllMailAsRead() {
        mManager.MarkAllMailAsRead();
        LoadMails();
        Clear();
    }

    private void DeleteAllRead() {
        mManager.DeleteAllReadMail();
        LoadMails();
        Clear();
    }

    private void DeleteAllReadSent() {
        mManager.DeleteAllReadMailSent();
        LoadMails();
        Clear();
    }

    private void DeleteAllSent() {
        mManager.DeleteAllMailSent();
        LoadMails();
        Clear();
    }

    /// <summary>
    /// Expects the form "action:argument", and the split must give exactly two parts. Actions
    /// without an id therefore still need the colon: "mailSend:" splits into "mailSend" and "" and
    /// passes, while an id that contains another colon is dropped.
    /// </summary>
    public void RaisePostBackEvent(string eventArgument) {
        if (String.IsNullOrEmpty(eventArgument))
            return;

        string[] arg = eventArgument.Split(':');

        if (arg.Length != 2)
            return;

        // Unknown action names fall through and do nothing; only the two click actions set
        // WhereClick before reading.
        switch (arg[0]) {
            case "mailClickInbox":
                WhereClick = "inbox";
                ReadMail(arg[1]);
                break;
            case "mailClickSent":
                WhereClick = "sent";
                ReadMail(arg[1]);
                break;
            case "mailSend":
                SendMail();
                break;
            case "mailDelete":
                DeleteMail(arg[1]);
                break;
            case "mailMarkAllRead":
                MarkAllMailAsRead();
                break;
            case "mailDeleteAllRead":
                DeleteAllRead();
                break;
            case "mailDeleteAllReadSent":
                DeleteAllReadSent();
                break;
            case "mailDeleteAllSent":
                DeleteAllSent();
                break;
        }
    }
}
