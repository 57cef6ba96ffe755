/*
 * Handles a manager's reply to two kinds of staff request identified by a request code: a shift
 * swap between two users and the cancelling of a shift as time off. Page_Load only chooses which
 * of the two panels to show. Each static web method looks up the request mapping by code, then
 * applies or rejects the request. It notifies the affected users through MessageManager, marks the
 * code's unhandled mails as processed and returns a coloured HTML span with text from the "sv"
 * dictionary. A code that matches no mapping gives a not-found message.
 */
using System;
using System.Linq.Expressions;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using System.Web.Services;
using Ixnerix.Common;
using IxbeDex;

public partial class Ajax_ManageTimeOffRequest : System.Web.UI.Page
{
    /// <summary>
    /// Static, so one UserManger instance is shared by all requests and by both web methods.
    /// </summary>
    public static Ixnerix.BusinessLogic.UserManger um = new Ixnerix.BusinessLogic.UserManger();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Any non-empty "sw" value shows the swap panel, while an absent or empty value shows the
        // time-off panel.
        if (Request.QueryString["sw"] != null && !String.IsNullOrEmpty(Request.QueryString["sw"].ToString()))
        {
            phTimeOff.Visible = false;
            phSwapEventByUser.Visible = true;
        }
        else
        {
            phTimeOff.Visible = true;
            phSwapEventByUser.Visible = false;
        }
    }

    /// <summary>
    /// Approves the swap when deny is exactly "0" and rejects it for any other value, including
    /// null. The reply is a span, green on success and red on failure.
    /// </summary>
    [WebMethod]
    public static string AllowSwapRequest(string rCode, string deny)
    {
        tblRequestEventMapping reMap = MessageManager.Instance.GetRequestEventMappingFromCode(rCode);
        if (reMap != null)
        {
            // ev belongs to the user loaded as uSource and evTarget to uTarget. These lookups run
            // before any try block.
            tblEvent ev = EventDB.Instance.RetriveEventWithEventType(reMap.FkEventId);
            tblEvent evTarget = EventDB.Instance.RetriveEventWithEventType(reMap.FkEventIdTargetForSwap);
            tblUsers uTarget = um.RetriveUser(evTarget.FkUserId, true);

            string stationName = "";
            string scheamName = "";
            // Schema and station names only feed the message text, and an absent schema or station
            // leaves its name empty.
            tblSchema schema = SchemaManager.Instance.GetSchema(evTarget.FkSchemaId);
            tblStation station = SchemaManager.Instance.GetStationById(schema.FkStationId);
            if (schema != null)
                scheamName = schema.name;
            if (station != null)
                stationName = station.name;

            tblUsers uSource = um.RetriveUser(ev.FkUserId, true);
            string stationNameForEventB = "";
            string scheamNameForEventB = "";
            tblSchema schemaForSchemaB = SchemaManager.Instance.GetSchema(ev.FkSchemaId);
            tblStation stationForSchemaB = SchemaManager.Instance.GetStationById(schemaForSchemaB.FkStationId);
            if (schemaForSchemaB != null)
                scheamNameForEventB = schemaForSchemaB.name;
            if (stationForSchemaB != null)
                stationNameForEventB = stationForSchemaB.name;

            if (deny == "0")
            {
                try
                {
                    string ertext = "";
                    // The swap counts as applied only when AllowSwapEventRequest returns 1. On any
                    // other result it may fill ertext, which is shown instead of the generic
                    // error.
                    if (SchemaManager.Instance.AllowSwapEventRequest(ev.pkId, evTarget.pkId, rCode, ref ertext) == 1)
                    {
                        // Each user's text names their own shift first and the other user's shift
                        // second, with station and schema in brackets. message goes to uSource and
                        // messageB to uTarget.
                        string message = "Hej, din förfrågan om byte för pass " + GlobalFunctions.CreateSMSDateText(ev) +
                                " (" + stationNameForEventB + " / " + scheamNameForEventB + ") med " + uTarget.FullName +
                                ":s pass " + GlobalFunctions.CreateSMSDateText(evTarget) + " (" +
                                stationName + "/" + scheamName + ") är godkänd.<br>";

                        string messageB = "Hej, din förfrågan om byte för pass " + GlobalFunctions.CreateSMSDateText(evTarget) +
                                " (" + stationName + " / " + scheamName + ") med " + uSource.FullName +
                                ":s pass " + GlobalFunctions.CreateSMSDateText(ev) + " (" +
                                stationNameForEventB + "/" + scheamNameForEventB + ") är godkänd.<br>";

                        var manager = MessageManager.Instance;
                        Ixnerix.MessageSystem.Mail mailObj = new Ixnerix.MessageSystem.Mail();
                        mailObj.Subject = "Förfrågan om passbyte";
                        mailObj.Body = message + Ixnerix.Common.Util.GetMessageFooter(CurrentCompany.GetCompany().Name);
                        mailObj.fkUserIdFrom = CurrentUser.User.pkId;
                        mailObj.fkUserIdTo = uSource.pkId;
                        mailObj.SendDate = DateTime.Now;

                        // The mails are chained: the second is sent only if the first succeeded,
                        // and mails for this code are marked handled only if both did. The green
                        // result is returned even when a mail fails, because the swap has already
                        // been applied.
                        if (manager.SendMail(mailObj))
                        {
                            mailObj = new Ixnerix.MessageSystem.Mail();
                            mailObj.Subject = "Förfrågan om passbyte";
                            mailObj.Body = messageB + Ixnerix.Common.Util.GetMessageFooter(CurrentCompany.GetCompany().Name);
                            mailObj.fkUserIdFrom = CurrentUser.User.pkId;
                            mailObj.fkUserIdTo = uTarget.pkId;
                            mailObj.SendDate = DateTime.Now;

                            if (manager.SendMail(mailObj))
                            {
                                // Marking a mail as handled appends " (behandlad)" to its subject
                                // and saves it through UpdateMailStatus.
                                foreach (Ixnerix.MessageSystem.Mail mail in manager.GetMailByMapIdNotHandled(rCode))
                                {
                                    mail.Subject = mail.Subject = mail.Subject + " (behandlad)";
                                    manager.UpdateMailStatus(mail);
                                }
                            }
                        }
                        return "<span style='color:green;'>" + DictionaryManager.GetDictionary("mail.reply.allowSwapEventRequest.ok", "sv") + "</span>";
                    }
                    else
                    {
                        if (ertext != "")
                            return "<span style='color:red;'>" + ertext + "</span>";
                        return "<span style='color:red;'>" + DictionaryManager.GetDictionary("mail.reply.allowSwapEventRequest.techError", "sv") + "</span>";
                    }
                }
                catch
                {
                    // Any exception inside the try, whether from the swap or the mail calls, gives
                    // the generic technical error.
                    return "<span style='color:red;'>" + DictionaryManager.GetDictionary("mail.reply.allowSwapEventRequest.techError", "sv") + "</span>";
                }
            }
            // what to do on deny
            else
            {
                #region send email to both users

                // Rejecting changes no schedule data. It only sends the same pair of mails with
                // the rejection wording and marks the request's mails as handled.
                try
                {
                    string message = "Hej, din förfrågan om byte för pass " + GlobalFunctions.CreateSMSDateText(ev) +
                            " (" + stationNameForEventB + " / " + scheamNameForEventB + ") med " + uTarget.FullName +
                            ":s pass " + GlobalFunctions.CreateSMSDateText(evTarget) + " (" +
                            stationName + "/" + scheamName + ") är nekad.<br>";

                    string messageB = "Hej, din förfrågan om byte för pass " + GlobalFunctions.CreateSMSDateText(evTarget) +
                            " (" + stationName + " / " + scheamName + ") med " + uSource.FullName +
                            ":s pass " + GlobalFunctions.CreateSMSDateText(ev) + " (" +
                            stationNameForEventB + "/" + scheamNameForEventB + ") är nekad.<br>";

                    var manager = MessageManager.Instance;
                    Ixnerix.MessageSystem.Mail mailObj = new Ixnerix.MessageSystem.Mail();
                    mailObj.Subject = "Förfrågan om passbyte";
                    mailObj.Body = message + Ixnerix.Common.Util.GetMessageFooter(CurrentCompany.GetCompany().Name);
                    mailObj.fkUserIdFrom = CurrentUser.User.pkId;
                    mailObj.fkUserIdTo = uSource.pkId;
                    mailObj.SendDate = DateTime.Now;

                    if (manager.SendMail(mailObj))
                    {
                        mailObj = new Ixnerix.MessageSystem.Mail();
                        mailObj.Subject = "Förfrågan om passbyte";
                        mailObj.Body = messageB + Ixnerix.Common.Util.GetMessageFooter(CurrentCompany.GetCompany().Name);
                        mailObj.fkUserIdFrom = CurrentUser.User.pkId;
                        mailObj.fkUserIdTo = uTarget.pkId;
                        mailObj.SendDate = DateTime.Now;

                        if (manager.SendMail(mailObj))
                        {
                            foreach (Ixnerix.MessageSystem.Mail mail in manager.GetMailByMapIdNotHandled(rCode))
                            {
                                mail.Subject = mail.Subject = mail.Subject + " (behandlad)";
                                manager.UpdateMailStatus(mail);
                            }
                        }
                    }
                    // As with approval, the green text is returned whether or not the mails were
                    // sent.
                    return "<span style='color:green;'>" + DictionaryManager.GetDictionary("mail.reply.denySwapEventRequest.ok", "sv") + "</span>";
                }
                catch
                {
                    return "<span style='color:red;'>" + DictionaryManager.GetDictionary("mail.reply.denySwapEventRequest.techError", "sv") + "</span>";
                }
                #endregion
            }
        }
        else
            return "<span style='color:red;'>" + DictionaryManager.GetDictionary("mail.reply.allowSwapEventRequest.notFound", "sv") + "</span>";
    }

    /// <summary>
    /// Approves the time off when allow is exactly "0" and rejects it otherwise. After a mail is
    /// sent, the user also gets a message built from the cell phone of the first extended-user
    /// record and the user's email.
    /// </summary>
    [WebMethod]
    public static string AllowTimeOffByRequest(string rCode, string allow)
    {
        tblRequestEventMapping reMap = MessageManager.Instance.GetRequestEventMappingFromCode(rCode);
        if (reMap != null)
        {
            tblEvent ev = EventDB.Instance.RetriveEventWithEventType(reMap.FkEventId);
            tblUsers u = um.RetriveUser(ev.FkUserId, true);

            // The logged-in user is the sender and the shift's owner the recipient. Both branches
            // use this same mail object, and only its body differs.
            Ixnerix.MessageSystem.Mail mail = new Ixnerix.MessageSystem.Mail();
            string sms = u.tblUsersExtended.FirstOrDefault().cellPhone;

            mail.Subject = "Begäran om ledighet";
            MessageManager manager = MessageManager.Instance;
            mail.fkUserIdFrom = CurrentUser.User.pkId;
            mail.fkUserIdTo = u.pkId;
            mail.SendDate = DateTime.Now;

            if (allow == "0")
            {
                // AllowTimeOff signals success by returning 0, unlike the swap call, which needs
                // 1.
                if (SchemaManager.Instance.AllowTimeOff(rCode) == 0)
                {
                    string messageText = "Din begäran om avbokning av passet " + GlobalFunctions.CreateSMSDateText(ev) + " är nu godkänd.";
                    mail.Body = messageText + Ixnerix.Common.Util.GetMessageFooter(CurrentCompany.GetCompany().Name);

                    // Only a sent mail leads on to marking and the message step; a failed mail
                    // returns the messageToUser.notok text.
                    if (manager.SendMail(mail))
                    {
                        // Failures while marking mails are swallowed, so they cannot stop the
                        // message step or change the result.
                        try
                        {
                         foreach (Ixnerix.MessageSystem.Mail mail1 in manager.GetMailByMapIdNotHandled(rCode))
                         {
                             mail1.Subject = mail1.Subject = mail1.Subject + " (behandlad)";
                             manager.UpdateMailStatus(mail1);
                         }
                        }
                        catch
                        {
                        }

                        #region SMS
                        var mS = MessageManager.Instance;
                        var emAndSms = mS.GenerateMessageObjectForSending(sms, "Begäran om ledighet", messageText,
                          MessageManager.MessageTypesId.MakeTimeOffRequest, u.FkCompanyId, u.Email);
                        // The reply is green only if CheckResponseIfAnythingWentThrough reports
                        // that something went through for the sent message. Otherwise the reply is
                        // the red allowTimeOff.ok.sms.notok text.
                        return
                         mS.CheckResponseIfAnythingWentThrough(mS.SendMessage(emAndSms, true, true))
                         ? "<span style='color:green;'>" + DictionaryManager.GetDictionary("mail.reply.allowTimeOff.ok", "sv") + "</span>"
                         : "<span style='color:red;'>" + DictionaryManager.GetDictionary("mail.reply.allowTimeOff.ok.sms.notok", "sv") + "</span>";
                        #endregion
                    }
                    else
                        return "<span style='color:red;'>" + DictionaryManager.GetDictionary("mail.reply.allowTimeOff.ok.messageToUser.notok", "sv") + "</span>";

                }
                else
                    return "<span style='color:red;'>" + DictionaryManager.GetDictionary("mail.reply.allowTimeOff.techError", "sv") + "</span>";
            }
            else
            {
                #region Send email to user

                // This branch calls nothing on SchemaManager. Unlike approval, it runs inside a
                // try, so an exception while building or sending returns denyTimeOff.techError.
                try
                {
                    string messageText = "Din begäran om avbokning av passet " + GlobalFunctions.CreateSMSDateText(ev) + " är nekad.";
                    mail.Body = messageText + Ixnerix.Common.Util.GetMessageFooter(CurrentCompany.GetCompany().Name);

                    if (manager.SendMail(mail))
                    {
                        try
                        {
                            foreach (Ixnerix.MessageSystem.Mail mail1 in manager.GetMailByMapIdNotHandled(rCode))
                            {
                                mail1.Subject = mail1.Subject = mail1.Subject + " (behandlad)";
                                manager.UpdateMailStatus(mail1);
                            }
                        }
                        catch
                        {
                        }

                        #region SMS
                        var mS = MessageManager.Instance;
                        var emAndSms = mS.GenerateMessageObjectForSending(sms, "Begäran om ledighet", messageText,
                         MessageManager.MessageTypesId.MakeTimeOffRequest, u.FkCompanyId, u.Email);

                        return
                          mS.CheckResponseIfAnythingWentThrough(mS.SendMessage(emAndSms, true, true))
                          ? "<span style='color:green;'>" + DictionaryManager.GetDictionary("mail.reply.denyTimeOff.ok", "sv") + "</span>"
                          : "<span style='color:red;'>" + DictionaryManager.GetDictionary("mail.reply.denyTimeOff.ok.sms.notok", "sv") + "</span>";
                        #endregion
                    }
                    else
                        return "<span style='color:red;'>" + DictionaryManager.GetDictionary("mail.reply.denyTimeOff.ok.messageToUser.notok", "sv") + "</span>";
                }
                catch
                {
                    return "<span style='color:red;'>" + DictionaryManager.GetDictionary("mail.reply.denyTimeOff.techError", "sv") + "</span>";
                }
                #endregion
            }
        }
        else
            return "<span style='color:red;'>" + DictionaryManager.GetDictionary("mail.reply.allowTimeOff.notFound", "sv") + "</span>";
    }
}
