/*
 * Routes the business layer's outgoing messages. It builds EmailAndSms carriers, sends them as
 * email through EmailManager and as SMS through SmsManager, and reports the result of each channel
 * in a dictionary keyed email, sms and internal. An incoming SMS reply is matched to a
 * request-event mapping by the code in its first word, and is then booked, queued, or turned into
 * an accepted or denied cancellation, with each step logged to the received-SMS table. Internal
 * mail calls (inbox, sent list, mark read, delete) go straight to the one
 * MessageSystem.MessageManager held by the singleton. The login and welcome senders reset or take
 * a password, compose the texts, and reduce the send result to a bool through
 * CheckResponseIfAnythingWentThrough.
 */
using Ixnerix.BusinessObject;
using Ixnerix.Common;
using Ixnerix.DataAccessLayer;
using Ixnerix.MessageSystem;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixnerix.BusinessLogic
{
    /// <summary>
    /// Reached only through Instance. The private constructor and the eagerly created static field
    /// mean every caller shares one object, and with it the one mail-system manager and AES helper
    /// held in its fields.
    /// </summary>
    public class MessageManager
    {
        /// <summary>
        /// Used only to decrypt the stored user email address before SendLoginToUserSmsAndWizard
        /// and SendLoginToUser address a message to it.
        /// </summary>
        private SimpleAes TwoWay = new SimpleAes();

        /// <summary>
        /// Created when the type is initialised, before the first read of Instance, so Instance
        /// never returns null.
        /// </summary>
        private static MessageManager _instance = new MessageManager();

        /// <summary>
        /// CreateAndSendSms writes the numeric value of a message's type to the sent-SMS log, so
        /// changing a number changes what later log rows record for that type.
        /// </summary>
        public enum MessageTypesId
        {
            JOB_REQUEST = 1,//PASSFÖRFRÅGAN
            JOB_REQUEST_ANSWER = 2 ,//SVAR PÅ PASSFÖRFRÅGAN
            CONFIRMATION_JOB_REQUEST = 3 ,//BEKRÄFTELSE PÅ PASS
            CONFIRMATION_TO_ADMIN = 4 ,//BEKRÄFTELSE FÖR ADMIN
            LOST_PASSWORD = 5 ,
            USER_LOGIN_SEND = 6 ,
            UNKNOWN = 7 ,
            USER_CHANGE_REQUEST = 8 ,//BEGÄRAN OM AVBOKNING / ÄNDRING AV PASS
            USER_CHANGE_REQUEST_ANSWER = 9,//SVAR PÅ BEGÄRAN OM AVBOKNING / ÄNDRING AV PASS
            SMS_RESPONSE = 10, //svar på vanlig bokning som inte är jobb
            INTERNAL_MSG = 11, //systemmeddelande
            JOB_REQUEST_QUEUE = 12,//US PÅ PASSFÖRFRÅGAN
            JOB_REQUEST_QUEUE_ANSWER = 13 ,//SVAR PÅ US PÅ PASSFÖRFRÅGAN
            SMS = 14, //inkommande sms (sms_in)
            MakeTimeOffRequest = 15, //ansökan om ledighet
            SickLeaveFromEmployee = 16, //sjukanmälan från anställd
        }

        /// <summary>
        /// Number of the newest mails (newest first) the inbox and the sent list read.
        /// </summary>
        public enum SortOrder
        {
            Descending = 100
        }

        /// <summary>
        /// Plain carrier passed from the builders to SendMessage and CreateAndSendSms.
        /// CreateAndSendSms appends the company footer to smsText in place, so one object sent
        /// twice with the footer on ends up carrying the footer twice.
        /// </summary>
        public class EmailAndSms
        {
            public string cellNumber { get; set; }
            public string smsText { get; set; }
            public MessageManager.MessageTypesId mType { get; set; }
            public string companyId { get; set; }
            public string companyName { get; set; }
            /// <summary>
            /// Only reaches the sent-SMS log as it is; CreateAndSendSms builds the SMS itself with
            /// a null send time, so this value does not delay delivery on that path.
            /// </summary>
            public DateTime? sendingTime { get; set; }
            public string emailAddress { get; set; }
            public string emailText { get; set; }
            public string subject { get; set; }
            /// <summary>
            /// Set only by the nine-argument GenerateMessageObjectForSending; the shorter overloads
            /// and the login senders leave it empty or unset.
            /// </summary>
            public string requestCode { get; set; }
        }

        /// <summary>
        /// Delegates to the shared mail-system manager with userId and count unchanged;
        /// GetUserMailSent below does the same for the sent list.
        /// </summary>
        public List<Mail> GetUserMailSubject(string userId, int count)
        {
            return mManager.GetUserMailSubject(userId, count);
           
        }
        public List<Mail> GetUserMailSent(string userId, int count)
        {
            return mManager.GetUserMailSent(userId, count);

        }

        /// <summary>
        /// Both list methods below pass userId straight through and return the mail-system
        /// manager's result rows untouched.
        /// </summary>
        public List<pListMessages_Result> ListUserMessages(string userId)
        {
            return mManager.ListUserMessages(userId);
        }
        public List<pListAvailableUsersForMessage_Result> ListUsersToMessage(string userId)
        {
            return mManager.ListUsersToMessage(userId);
        }

        /// <summary>
        /// Returns an empty string when the company is not found, when it is the global system
        /// company, or when the lookup throws, because the bare catch discards every exception.
        /// Passes null as the second argument to GetMessageFooter, whereas CreateAndSendSms can
        /// pass the current user there.
        /// </summary>
        public string GenerateMessageFooter(string companyId)
        {
            string footer = "";
            try
            {
                tblCompany tmpComp = CompanyManager.Instance.GetCompanyById(companyId);
                if (tmpComp != null)
                {
                    if (tmpComp.Name != "__Ixnerix System Global")
                    {
                        footer += Ixnerix.Common.Util.GetMessageFooter(tmpComp.Name, null);
                    }
                }
            }
            catch { }

            return footer;
        }

        /// <summary>
        /// Builds an SMS for a single recipient, with the sender credentials and number read from
        /// the appSettings keys SmsCustomerId, SmsPassword and SmsSendNumber. It neither sends nor
        /// logs the message. Unlike CreateAndSendSms, it hands the caller's sendingTime to the SMS
        /// and adds no footer.
        /// </summary>
        public Ixnerix.BusinessLogic.Sms.Telenor.Sms GenerateSMSMessage(string smsText, DateTime? sendingTime, string cellNumber)
        {
            Ixnerix.BusinessLogic.Sms.Telenor.Sms sms = new Ixnerix.BusinessLogic.Sms.Telenor.Sms(System.Configuration.ConfigurationManager.AppSettings["SmsCustomerId"], System.Configuration.ConfigurationManager.AppSettings["SmsPassword"], System.Configuration.ConfigurationManager.AppSettings["SmsSendNumber"], smsText, sendingTime);
            sms.Recipient.Add(cellNumber);
            return sms;
        }
        /// <summary>
        /// Skickar meddelande som saknar callback
        /// </summary>
        /// <param name="msg"></param>
        public void SendMessageNoCallback(EmailAndSms msg,bool sendAsEmail, bool sendAsSMS, string currentUser)
        {
            // Results are discarded. The email goes out with the user-info footer flag true and
            // the static-footer flag false. The SMS goes through the overload that adds the
            // company footer, and currentUser is passed on to the footer text.
            if (sendAsEmail)
            {
                Ixnerix.BusinessLogic.Email.EmailManager.Send(msg.emailText, msg.emailAddress, msg.subject, msg.companyId, true, false);
            }
            if (sendAsSMS)
            {
                CreateAndSendSms(msg, currentUser);
            }
        }


       /// <summary>
       /// Replies in the same shape as SendMessage, but the email goes through SendMailViaGoogle
       /// with no company id. The sms entry holds the status string returned by CreateAndSendSms,
       /// company footer included. Entries for channels that were not requested stay ok, and
       /// internal is never changed here.
       /// </summary>
       public Dictionary<string, string> SendMessageViaGoogle(EmailAndSms msg, bool sendAsEmail, bool sendAsSMS)
       {
           // All three keys start as ok, so CheckResponseIfAnythingWentThrough and
           // GenerateResponseMessageFromSend can index them without a missing-key exception.
           Dictionary<string, string> responseDict = new Dictionary<string, string>();
           responseDict.Add("email", "ok");
           responseDict.Add("sms", "ok");
           responseDict.Add("internal", "ok");

           if (sendAsEmail)
           {
               if (!Ixnerix.BusinessLogic.Email.EmailManager.SendMailViaGoogle(msg.emailText, msg.emailAddress, msg.subject))
               {
                   responseDict["email"] = "E-post kunde inte skickas.";
               }
           }
           if (sendAsSMS)
           {
              
               responseDict["sms"] = CreateAndSendSms(msg);
           }

           return responseDict;
       }
        /// <summary>
        /// Skickar eggesmeddelande som ska innehålla all form av information för användaren.
        /// </summary>
        /// <param name="msg">EmailandSMS objektet som innehåller all information för mail/sms</param>
        /// <param name="sendAsEmail">Ska skickas som mail</param>
        /// <param name="sendAsSMS">ska skickas som SMS</param>
        /// <param name="includeUserInfoInFooter">ska informationen om användaren som skickar meddelandet skickas med i meddelandet.</param>
        /// <returns></returns>
        public Dictionary<string, string> SendMessage(EmailAndSms msg, bool sendAsEmail, bool sendAsSMS, bool includeCompanyFooter, bool includeUserInfoInFooter, bool staticFooter = false)
        {
            // The two channels are independent, so an email failure does not stop the SMS. With
            // staticFooter true, the email is sent with the last EmailManager.Send flag set and
            // the SMS gets no company footer, whatever includeCompanyFooter says.
            // includeCompanyFooter affects only the SMS.
            Dictionary<string, string> responseDict = new Dictionary<string, string>();
            responseDict.Add("email", "ok");
            responseDict.Add("sms", "ok");
            responseDict.Add("internal", "ok");

            if (sendAsEmail)
            {
                if (staticFooter)
                {
                    if (!Ixnerix.BusinessLogic.Email.EmailManager.Send(msg.emailText, msg.emailAddress, msg.subject, msg.companyId, includeUserInfoInFooter, true))
                    {
                        responseDict["email"] = "E-post kunde inte skickas.";
                    }
                }
                else
                {
                    if (!Ixnerix.BusinessLogic.Email.EmailManager.Send(msg.emailText, msg.emailAddress, msg.subject, msg.companyId, includeUserInfoInFooter, false))
                    {
                        responseDict["email"] = "E-post kunde inte skickas.";
                    }
                }
            }
            // The sms entry receives CreateAndSendSms's string, either the provider status or 999,
            // so it reads ok only if that status is literally ok. GenerateResponseMessageFromSend
            // also accepts 0 as success.
            if (sendAsSMS)
            {
                if (staticFooter)
                {
                    responseDict["sms"] = CreateAndSendSms(msg,false);
                }
                else
                {
                    responseDict["sms"] = CreateAndSendSms(msg, includeCompanyFooter);
                }
            }

            return responseDict;
        }


        /// <summary>
        /// In all three convenience overloads the company footer is on. The fourth bool of the
        /// middle overload is includeUserInfoInFooter, not includeCompanyFooter, so
        /// SendMessage(msg, true, true, false) still appends the company footer to the SMS.
        /// </summary>
        public Dictionary<string, string> SendMessage(EmailAndSms msg, bool sendAsEmail, bool sendAsSMS)
        {
            return SendMessage(msg, sendAsEmail, sendAsSMS, true, false);
        }
        public Dictionary<string, string> SendMessage(EmailAndSms msg, bool sendAsEmail, bool sendAsSMS, bool includeUserInfoInFooter)
        {
            return SendMessage(msg, sendAsEmail, sendAsSMS, true, includeUserInfoInFooter);
        }
        /// <summary>
        /// Sets the static-footer flag: the email gets the static footer and the SMS gets no
        /// company footer, as traced in the full SendMessage.
        /// </summary>
        public Dictionary<string, string> SendMessageStaticFooter(EmailAndSms msg, bool sendAsEmail, bool sendAsSMS, bool includeUserInfoInFooter)
        {
            return SendMessage(msg, sendAsEmail, sendAsSMS, true, includeUserInfoInFooter, true);
        }

        /// <summary>
        /// Sends email only, and does nothing when emailAddress is null or empty. It falls back to
        /// smsText when emailText is empty and uses a fixed subject. It ignores the send result and
        /// swallows any exception, so the caller always receives an empty string whatever happened.
        /// </summary>
        public string SendEmail(EmailAndSms msgObjekt)
        {
            try
            {
                if (!string.IsNullOrEmpty(msgObjekt.emailAddress))
                {
                    string textToSend = msgObjekt.smsText;
                    if (!string.IsNullOrEmpty(msgObjekt.emailText))
                    {
                        textToSend = msgObjekt.emailText;
                    }
                    Ixnerix.BusinessLogic.Email.EmailManager.Send(textToSend, msgObjekt.emailAddress, "Du har ett nytt meddelande från Exempeltjänsten.", msgObjekt.companyId);

                }
            }
            catch { }
            return "";
        }

        #region MAIL REGION

        /// <summary>
        /// Private, so Instance is the only way to obtain the manager.
        /// </summary>
        private MessageManager() { }

        public static MessageManager Instance
        {
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// Every internal-mail method delegates to this one mail-system manager, which all callers
        /// share through the singleton.
        /// </summary>
        Ixnerix.MessageSystem.MessageManager mManager = new Ixnerix.MessageSystem.MessageManager();
        public bool SendMail(Mail m)
        {
            return mManager.SendMail(m);
        }

        public int GetNewMailCount(string pkId)
        {
            return mManager.GetNewMailCount(pkId);
        }

        public Mail GetMail(string pkId)
        {
            return mManager.GetMail(pkId);
        }

        public Mail GetMailAndMarkAsRead(string pkId)
        {
            return mManager.GetMailAndMarkAsRead(pkId);
        }

        /// <summary>
        /// Markerar all mail för den inloggade användaren som lästa.
        /// Man måste vara inloggad för att kunna göra detta.
        /// </summary>
        /// <returns></returns>
        public bool MarkAllMailAsRead()
        {
            // Works only when a web user is logged in. The current user is fetched twice, once to
            // test for null and once to read its pkId. With nobody logged in, false is returned
            // without touching the mail system.
            if (Util.RetriveCurrentWebUser() != null)
            {
                string userId = Util.RetriveCurrentWebUser().pkId;
                return mManager.MarkAllMailAsRead(userId);
            }
            return false;
        }

        /// <summary>
        /// Raderar all läst mail för den inloggade användaren.
        /// Man måste vara inloggad för att kunna göra detta.
        /// </summary>
        /// <returns></returns>
        public bool DeleteAllReadMail()
        {
            // Same logged-in guard as MarkAllMailAsRead; returns false when there is no current
            // web user.
            if (Util.RetriveCurrentWebUser() != null)
            {
                string userId = Util.RetriveCurrentWebUser().pkId;
                return mManager.DeleteAllReadMail(userId);
            }
            return false;
        }

        

        public bool DeleteAllReadMailSent()
        {
            // Same logged-in guard; only the mail-system call differs, and it acts on the sent
            // list.
            if (Util.RetriveCurrentWebUser() != null)
            {
                string userId = Util.RetriveCurrentWebUser().pkId;
                return mManager.DeleteAllReadMailSent(userId);
            }
            return false;
        }

        public bool DeleteAllMailSent()
        {
            // Same logged-in guard; returns false without a current web user.
            if (Util.RetriveCurrentWebUser() != null)
            {
                string userId = Util.RetriveCurrentWebUser().pkId;
                return mManager.DeleteAllMailSent(userId);
            }
            return false;
        }

        public bool DeleteMail(string pkId)
        {
            return mManager.DeleteMail(pkId);
        }

        public List<Mail> GetMailByMapIdNotHandled(string mapId)
        {
            return mManager.GetMailByMapIdNotHandled(mapId);
        }

        public bool UpdateMailStatus(Mail m)
        {
            return mManager.UpdateMailStatus(m);
        }

        /// <summary>
        /// For callers that do not need the reply text: it discards smsOutMessage and returns the
        /// same codes as the five-argument version.
        /// </summary>
        public int HandleIncomingSmsCode(string requestCode, string teleNumber, out string fromCompany, out string emailAddress)
        {
            string tmp = "";
            return HandleIncomingSmsCode(requestCode, teleNumber, out fromCompany, out emailAddress, out tmp);
        }

        /// <summary>
        /// Kollar ifall företaget som användaren tillhör har taxi enhanced i sina produkter.
        /// </summary>
        /// <param name="senderUser">Användaren som svarat på sms:et.</param>
        /// <returns>100 om produkten finns, -1 annars</returns>
        public int CheckToSendSmsAsMessageToTaxi(tblUsers senderUser) {
            // Returns 100 when the sender's company has an enabled product mapping whose product
            // name equals the TaxiEnhanced enum member name, and -1 otherwise. Disabled mappings
            // are filtered out before the comparison, so a disabled TaxiEnhanced mapping gives -1.
            string cmpId = senderUser.FkCompanyId;
            List<string> productNames = CompanyManager.Instance.GetCompanyById(cmpId).tblProductMapping.ToList().Where(pro=>pro.Enabled).Select(pro=>pro.tblProduct.Name).ToList();
            string taxiProdIdName = Constants.ProductTypes.TaxiEnhanced.ToString();
            if (productNames.Contains(taxiProdIdName))
            {
                return 100;
            }
            return -1;
        }

        /// <summary>
        /// Kollar ifall företaget som objektet tillhör har taxi enhanced i sina produkter.
        /// </summary>
        /// <param name="senderObject">Objektet som skickat sms:et.</param>
        /// <returns>200 om produkten finns, -1 annars</returns>
        public int CheckToSendSmsAsMessageToTaxiFromObject(tblObject senderObject) {
            // Same test as CheckToSendSmsAsMessageToTaxi, but keyed by an object's company and
            // answering 200 instead of 100, so the code tells an object sender from a user sender.
            string cmpId = senderObject.FkCompanyId;
            List<string> productNames = CompanyManager.Instance.GetCompanyById(cmpId).tblProductMapping.ToList().Where(pro=>pro.Enabled).Select(pro=>pro.tblProduct.Name).ToList();
            string taxiProdIdName = Constants.ProductTypes.TaxiEnhanced.ToString();
            if (productNames.Contains(taxiProdIdName))
            {
                return 200;
            }
            return -1;
        }

        /// <summary>
        /// Skickar systemmeddelandet till alla tilldelade som har ett ägandeskap till detta schema.
        /// </summary>
        /// <param name="companyId"></param>
        /// <param name="message"></param>
        /// <param name="teleNumber"></param>
        public void SendSmsAsMsgToTaxiSchemaOwners(string companyId, string message, string teleNumber) {
            // The incoming text is logged before anything else, so it is recorded even when no
            // schema or owner matches and no mail goes out.
            SmsReceivedItemsDB.Instance.CreateSmsReceivedItems(message, DateTime.Now, teleNumber, 2, companyId);

            // The sender is looked up by the number exactly as received, and its pkId becomes the
            // sender of every internal mail below.
            tblUsers fromUser = this.GetUserFromNumber(teleNumber);

            SchemaManager tmpSchemaMan = SchemaManager.Instance;
            //Hämtar schemat i koll
            List<tblSchema> tmpList = tmpSchemaMan.GetSchemaFromCompanyIdList(companyId).Where(e => e.FkSchemaType == "2").ToList();
            // Only schemas whose FkSchemaType is "2" take part. The owners of all of them are
            // merged into one list, which can name the same user more than once.
            if(tmpList.Count > 0){
                //skickar meddelande i koll
                List<tblUsers> schemaUsersList = new List<tblUsers>();
                List<tblSchemaOwnerMapping> schemaOwnersList = new List<tblSchemaOwnerMapping>();
                foreach (var item in tmpList)
                {
                    schemaOwnersList.AddRange(tmpSchemaMan.GetOwnersFromSchemaId(item.pkId));
                }
                // FindIndex keeps only the first occurrence of each owner id, so a user who owns
                // two matching schemas gets one mail, not two. Example: owners [u1, u2, u1] give
                // recipients [u1, u2].
                foreach (var item in schemaOwnersList)
                {
                    tblUsers usr = new tblUsers()
                    {
                        pkId = item.FkUserId
                    };
                    if(schemaUsersList.FindIndex(e=>e.pkId == usr.pkId)==-1){
                        schemaUsersList.Add(usr);
                    }
                }

                if (schemaUsersList.Count > 0)
                {
                    foreach (var item in schemaUsersList)
                    {
                        // Each recipient gets a separate internal mail with the raw SMS text as
                        // the body and the same fixed subject.
                        MessageSystem.Mail m = new MessageSystem.Mail();
                        m.Subject = "Från SMS";
                        m.Body = message;
                        m.fkUserIdFrom = fromUser.pkId;
                        m.fkUserIdTo = item.pkId;
                        m.SendDate = System.DateTime.Now;
                        this.SendMail(m);
                    }
                }
            }
        }

        /// <summary>
        /// Handles an SMS from a phone tied to an object rather than a user. The sender starts as
        /// the company's system user named __BookableItemUser. If the object has a current event,
        /// the sender becomes that event's driver and the driver's name is put in front of the
        /// text; otherwise a fixed unknown-sender line is put in front.
        /// </summary>
        public void SendSmsAsMsgToTaxiSchemaOwnersFromObject(string companyId, string message, string teleNumber) {
            ObjectManager om = new ObjectManager();
            SchemaManager tmpSchemaMan = SchemaManager.Instance;
            UserManger um = new UserManger();
            tblUsers fromUser = um.RetriveSystemUserFromCompanyId(companyId).Where(e => e.UserName == "__BookableItemUser").FirstOrDefault();

            tblEvent currentEvent = null;
            string tempSubject = "Från Biltelefon SMS";

            string tmpFromText = "Meddelandet kommer från en biltelefon. Avsändaren är okänd."+Environment.NewLine;

            // The object is found by its name or phone number. A window of one day on each side of
            // now narrows the event query, and an event counts as current only when now lies
            // strictly between its start and end.
            tblObject carObj = om.RetriveObjectFromObjectnameOrTele(teleNumber);
            DateTime startDate = DateTime.Now.AddDays(-1);
            DateTime endDate = DateTime.Now.AddDays(1);

            List<tblEvent> tmpEvents = tmpSchemaMan.GetObjectEventsAndFullInfoFromDateAndObjectIdAndCompanyId(startDate, endDate, carObj.pkId, companyId);
            if (tmpEvents != null)
            {
                currentEvent = tmpEvents.Where(e => e.dateStart < DateTime.Now && e.dateEnd > DateTime.Now).FirstOrDefault();
            }

            //Hämta eventets förare tillagd mobilnummer och tilldela sms´et till denna preson.
            if (currentEvent != null)
            {
                // The event is reloaded with its user mappings and event type, and only the first
                // mapped user becomes the driver.
                currentEvent = tmpSchemaMan.RetriveEventWithEventUsersAndEventType(currentEvent.pkId);
                if (currentEvent.tblEventUserMapping != null && currentEvent.tblEventUserMapping.Count>0)
                {
                    fromUser = currentEvent.tblEventUserMapping.FirstOrDefault().tblUsers;
                    // The driver line is joined to the text with an HTML break, while the
                    // unknown-sender line ends with Environment.NewLine.
                    message = "Förare av bilen: " + fromUser.FullName+"<br>"+message;
                }else{
                    message = tmpFromText + message;
                }
            }else{
                message = tmpFromText + message;
            }
            
            //Hämtar schemat i koll
            List<tblSchema> tmpList = tmpSchemaMan.GetSchemaFromCompanyIdList(companyId).Where(e => e.FkSchemaType == "2").ToList();
            // Collects and de-duplicates owners the same way as SendSmsAsMsgToTaxiSchemaOwners.
            if (tmpList.Count > 0)
            {
                //skickar meddelande i koll
                List<tblUsers> schemaUsersList = new List<tblUsers>();
                List<tblSchemaOwnerMapping> schemaOwnersList = new List<tblSchemaOwnerMapping>();
                foreach (var item in tmpList)
                {
                    schemaOwnersList.AddRange(tmpSchemaMan.GetOwnersFromSchemaId(item.pkId));
                }
                foreach (var item in schemaOwnersList)
                {
                    tblUsers usr = new tblUsers()
                    {
                        pkId = item.FkUserId
                    };
                    if (schemaUsersList.FindIndex(e => e.pkId == usr.pkId) == -1)
                    {
                        schemaUsersList.Add(usr);
                    }
                }

                if (schemaUsersList.Count > 0)
                {
                    // Unlike the user variant, the received SMS is logged only when at least one
                    // recipient exists, and the logged text already carries the driver or
                    // unknown-sender prefix.
                    SmsReceivedItemsDB.Instance.CreateSmsReceivedItems(message, DateTime.Now, teleNumber, 7, companyId);
                    foreach (var item in schemaUsersList)
                    {
                        MessageSystem.Mail m = new MessageSystem.Mail();
                        m.Subject = tempSubject;
                        m.Body = message;
                        m.fkUserIdFrom = fromUser.pkId;
                        m.fkUserIdTo = item.pkId;
                        m.SendDate = System.DateTime.Now;
                        this.SendMail(m);
                    }
                }
            }
        }

        #endregion

        #region REQUEST CHANGE

        /// <summary>
        /// Accepts a cancellation request. When the event and its user are found, the user gets an
        /// email and an SMS saying the cancellation is approved, and the replying number gets the
        /// SMS confirmation that is also returned through smsOutMessage. The mapping and the event
        /// are then deleted whether or not that lookup succeeded, and 70001 is returned on every
        /// path that ends normally.
        /// </summary>
        public int AcceptRequestChange(tblRequestEventMapping rem, string newNumber, string fromCompany, ref string smsOutMessage)
       {
           tblEvent tmpEvent = EventDB.Instance.RetriveEventWithEventType(rem.FkEventId);
           if(tmpEvent!=null){
            // This is the event's own user, the person the cancellation texts name and notify.
            tblUsers tmpUser =  new UserManger().RetriveUser(tmpEvent.FkUserId, true);
            if(tmpUser!=null){
                tblSchema tmpSchema = SchemaManager.Instance.GetSchema(tmpEvent.FkSchemaId, fromCompany);
                tblStation tmpStation = SchemaManager.Instance.GetStationById(tmpSchema.FkStationId);
                string schemaName = "";
                string stationName = "";

                if(tmpSchema != null) {
                    schemaName = tmpSchema.name;
                }

                if(tmpStation != null) {
                    stationName = tmpStation.name;
                }

                string userName = tmpUser.FullName;
                // The event type must have both TimeStart and TimeEnd, because .Value throws on a
                // null; CreateSMSDateText combines them with the event's start date.
                smsOutMessage = (string.Format("{0}:s pass {1} ({2}) är nu avbokat. Tack för ditt SMS." ,
                    userName,
                    Ixnerix.Common.Util.CreateSMSDateText(tmpEvent.dateStart, tmpEvent.tblEventType.TimeStart.Value, tmpEvent.tblEventType.TimeEnd.Value),
                    stationName + "/" + schemaName));

                string emailText = string.Format("Din begäran om avbokning av pass {0} {1} ({2}) är nu godkänd.", tmpEvent.tblEventType.DisplayDate, Ixnerix.Common.Util.CreateSMSDateText(tmpEvent.dateStart, tmpEvent.tblEventType.TimeStart.Value, tmpEvent.tblEventType.TimeEnd.Value)
                    , stationName +"/"+ schemaName);

                // The user's message goes to the cell phone of the first extended profile and to
                // the user's email. The admin confirmation goes by SMS only to newNumber, which
                // HandleIncomingSmsCode fills with the converted sender number.
                EmailAndSms tmp = GenerateMessageObjectForSending(tmpUser.tblUsersExtended.FirstOrDefault().cellPhone, "Passförfrågan", emailText, MessageTypesId.SMS_RESPONSE, fromCompany, tmpUser.Email);
                EmailAndSms adminEmailObj = GenerateMessageObjectForSending(newNumber, "", smsOutMessage, MessageTypesId.CONFIRMATION_TO_ADMIN, fromCompany, "");

                SendMessage(tmp, true, true);
                SendMessage(adminEmailObj, false, true);
                
            }
           }
           // Runs even when the event or user lookup failed. The event is deleted through a stub
           // that carries only its key.
           RequestEventMappingDB.Instance.DeleteRequestEventMapping(rem);
           SchemaManager.Instance.DeleteEvent(new tblEvent() { pkId = rem.FkEventId });

            return 70001;
        }

        /// <summary>
        /// Denies a cancellation request. It notifies the user and the replying number the same way
        /// AcceptRequestChange does, but with denial texts and its own subject on the user's
        /// message. It then deletes only the mapping, so the event stays booked, and returns 70002.
        /// </summary>
        public int DenyRequestChange(tblRequestEventMapping rem, string newNumber, string fromCompany, ref string smsOutMessage)
        {
            tblEvent tmpEvent = EventDB.Instance.RetriveEventWithEventType(rem.FkEventId);
            if (tmpEvent != null)
            {
               
                tblUsers tmpUser = new UserManger().RetriveUser(tmpEvent.FkUserId, true);
            if (tmpUser != null)
            {
                tblSchema tmpSchema = SchemaManager.Instance.GetSchema(tmpEvent.FkSchemaId, fromCompany);
                tblStation tmpStation = SchemaManager.Instance.GetStationById(tmpSchema.FkStationId);
                string schemaName = "";
                string stationName = "";

                if (tmpSchema != null)
                {
                    schemaName = tmpSchema.name;
                }

                if (tmpStation != null)
                {
                    stationName = tmpStation.name;
                }

                string userName = tmpUser.FullName;
                smsOutMessage = (string.Format("{0}:s begäran om avbokning av pass {1} ({2}) är nu nekad. Tack för ditt SMS.",
                    userName,
                    Ixnerix.Common.Util.CreateSMSDateText(tmpEvent.dateStart, tmpEvent.tblEventType.TimeStart.Value, tmpEvent.tblEventType.TimeEnd.Value),
                    stationName + "/" + schemaName));

                string emailText = string.Format("Din begäran om avbokning av pass {0} {1} ({2}) är tyvärr nekad.", tmpEvent.tblEventType.DisplayDate, Ixnerix.Common.Util.CreateSMSDateText(tmpEvent.dateStart, tmpEvent.tblEventType.TimeStart.Value, tmpEvent.tblEventType.TimeEnd.Value)
                    , stationName + "/" + schemaName);

                EmailAndSms tmp = GenerateMessageObjectForSending(tmpUser.tblUsersExtended.FirstOrDefault().cellPhone, "Passförfrågan", emailText, MessageTypesId.SMS_RESPONSE, fromCompany, tmpUser.Email);
                EmailAndSms adminEmailObj = GenerateMessageObjectForSending(newNumber, "", smsOutMessage, MessageTypesId.CONFIRMATION_TO_ADMIN, fromCompany, "");
                tmp.subject = "Begäran om avbokning / ändring av pass";
                SendMessage(tmp, true, true);
                SendMessage(adminEmailObj, false, true);

            }
            }
            RequestEventMappingDB.Instance.DeleteRequestEventMapping(rem);

            return 70002;
        }

        /// <summary>
        /// Logs the whole reply, not only the code, before acting. msg is the reply split on
        /// spaces, with the code first and the answer second. Example: "A0042 JA" gives the choice
        /// "ja" and returns 70001; "A0042 nej" returns 70002; "A0042" alone returns -1; any other
        /// second word returns 0 and leaves the mapping in place.
        /// </summary>
        public int HandleRequestChange(string requestCode, string teleNumber, string[] msg, tblRequestEventMapping rem, string fromCompany, string emailAddress, ref string smsOutMessage, string newNumber)
        {
            SmsReceivedItemsDB.Instance.CreateSmsReceivedItems(requestCode, DateTime.Now, teleNumber, 9, fromCompany);
            int returnCode = 0;

            if (msg.Length > 1)
            {
                // ToLower and Trim make answers such as "JA" or "ja" followed by a line break
                // match "ja".
                string choice = msg[1].ToLower().Trim();
                if (choice == "ja")//accepted
                {
                    returnCode = AcceptRequestChange(rem, newNumber, fromCompany, ref smsOutMessage);
                }
                else if (choice == "nej")//denied change(noted by sms facility and will do nothing with this entry)
                {
                    returnCode = DenyRequestChange(rem, newNumber, fromCompany, ref smsOutMessage);
                }
                
            }
            else
            {
                returnCode = -1;
            }
            return returnCode;

        }

        /// <summary>
        /// Sends every owner of the event's schema an internal mail from the requesting user,
        /// announcing an accepted shift or, for a queue mapping, an expression of interest. Any
        /// exception, including a missing event, schema or station, is logged together with the
        /// mapping and not rethrown, so the caller continues after a failed notice.
        /// </summary>
        public void SendRequestBookedMessageToSchemaAdmins(tblRequestEventMapping rem) {
            try {
                SchemaManager schemaMan = SchemaManager.Instance;
                tblEvent tmpEvent = EventDB.Instance.RetriveEventWithEventType(rem.FkEventId);
                tblSchema tmpSchema = schemaMan.GetSchema(tmpEvent.FkSchemaId);
                tblStation tmpStation = schemaMan.GetStationById(tmpSchema.FkStationId);
                List<tblSchemaOwnerMapping> tmpOwners = schemaMan.GetOwnersFromSchemaId(tmpSchema.pkId);
                UserManger um = new UserManger();
                tblUsers fromUser = um.RetriveUser(rem.FkUserId, true);

                if (tmpOwners != null)
                {
                    string subject = string.Format("Accepterat pass {0}", tmpEvent.tblEventType.DisplayDateLableAndName);
                    string body = string.Format("{0}, {1} på {2} / {3} <br /> <br />(Detta meddelande är skickat av systemet och inte användaren själv.)", subject, tmpEvent.dateStart.ToShortDateString(), tmpStation.name, tmpSchema.name);
                    // The body embeds the subject, so it is rebuilt after the subject changes.
                    // Otherwise the queue mail would carry the accepted-shift wording in its body.
                    if (rem.tblRequestEventMappingType.Name == Constants.RequestEventMappingType.RequestBokingQueue.ToString())
                    {
                        subject = string.Format("Intresseanmälan på pass {0}", tmpEvent.tblEventType.DisplayDateLableAndName);
                        body = string.Format("{0}, {1} på {2} / {3} <br /> <br />(Detta meddelande är skickat av systemet och inte användaren själv.)", subject, tmpEvent.dateStart.ToShortDateString(), tmpStation.name, tmpSchema.name);
                    }

                    foreach (var item in tmpOwners)
                    {
                        Mail m = new Mail()
                        {
                            Body = body,
                            Subject = subject,
                            IsRead = false,
                            SendDate = DateTime.Now,
                            fkUserIdFrom = fromUser.pkId,
                            fkUserIdTo = item.FkUserId
                        };
                        this.SendMail(m);
                    }
                }

            }
            catch (Exception ex)
            {
                // The mapping is passed to the log with the exception, identifying which request
                // the notice was for.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "SendRequestBookedMessageToSchemaAdmins", ex, new object[]{ rem });
            }

        }
        #endregion

        #region REQUEST CODE

        /// <summary>
        /// Return codes: -1 when no mapping has the code; 9999 when the mapping is already booked
        /// or the queue result is unrecognised; 1 when the reply comes from a number other than the
        /// user's cell phone; 10 to 12 for queue outcomes; 70001 or 70002 from cancellation
        /// handling; otherwise the value of the SchemaManager booking call. An unrecognised mapping
        /// type leaves 0.
        /// </summary>
        public int HandleIncomingSmsCode(string requestCode, string teleNumber, out string fromCompany, out string emailAddress, out string smsOutMessage)
        {
            string smsConvertedTeleNumber = teleNumber;
            // A number starting with + has its first three characters replaced by a 0, so
            // +46700000001 becomes 0700000001. Both forms are later compared with the stored cell
            // phone.
            if (teleNumber.StartsWith("+"))
            {
                smsConvertedTeleNumber = teleNumber.Remove(0,3);
                smsConvertedTeleNumber = "0" + smsConvertedTeleNumber;
            }
            //returnCodes: 0 = OK event booked, 1 = försöker svara med fel telenr..., -1 = request finns inte i systemet...
            int returnCode = 0;
            // Each out parameter is assigned before any early return, because C# requires them to
            // be set on every path.
            fromCompany = ""; //begäran kommer in, avsändarens företags ID, ska användas för att få tag på rätt data...
            emailAddress = ""; //email som ska skickas till detta svar
            smsOutMessage = "";
            // Splitting on a single space always yields at least one element, so the length check
            // never fails and the first word is always looked up as the code.
            string[] splitMessage = requestCode.Split(' ');

            if (splitMessage.Length > 0)
            {
                tblRequestEventMapping tmpRem = GetRequestEventMappingFromCode(splitMessage[0]);
                if (tmpRem == null)
                {
                    return -1;
                }
                else if (tmpRem.booked)
                {
                    // A mapping already marked booked is rejected with 9999 before any logging, so
                    // a repeated reply leaves no received-SMS row.
                    return 9999;
                }
                else
                {
                    // fromCompany and emailAddress stay empty when the user is not found, and that
                    // empty company id is what the received-SMS log then records.
                    tblUsers tmpUser = new UserManger().RetriveUser(tmpRem.FkUserId, true);
                    if (tmpUser != null)
                    {
                        emailAddress = tmpUser.Email;
                        fromCompany = tmpUser.FkCompanyId;
                    }
                    // The mapping type is compared with the name string of each
                    // RequestEventMappingType member, so stored type names must match those member
                    // names exactly.
                    string flagType = tmpRem.tblRequestEventMappingType.Name;

                    if (flagType == Constants.RequestEventMappingType.RequestBoking.ToString())
                    {
                        SmsReceivedItemsDB.Instance.CreateSmsReceivedItems(requestCode, DateTime.Now, teleNumber, 2, fromCompany);
                        // The reply must come from the cell phone of the user's first extended
                        // profile, in either raw or converted form. The full reply and the user id
                        // then go to SchemaManager, and schema owners are notified whatever code
                        // it returns.
                        if (tmpUser != null && (teleNumber == tmpUser.tblUsersExtended.FirstOrDefault().cellPhone || smsConvertedTeleNumber == tmpUser.tblUsersExtended.FirstOrDefault().cellPhone))
                        {
                            returnCode = SchemaManager.Instance.BookEventByRequest(requestCode, tmpRem.FkEventId, ref smsOutMessage,tmpUser.pkId);
                            SendRequestBookedMessageToSchemaAdmins(tmpRem);
                        }
                        else
                        {
                            returnCode = 1;//bokningen försöker svara med fel telenr...
                        }
                    }
                    else if (flagType == Constants.RequestEventMappingType.RequestBokingQueue.ToString())
                    {
                        SmsReceivedItemsDB.Instance.CreateSmsReceivedItems(requestCode, DateTime.Now, teleNumber, 13, fromCompany);
                        if (tmpUser != null && (teleNumber == tmpUser.tblUsersExtended.FirstOrDefault().cellPhone || smsConvertedTeleNumber == tmpUser.tblUsersExtended.FirstOrDefault().cellPhone))
                        { 
                            // QueueEventByRequest's 0, 1 and 2 are remapped to 10, 11 and 12,
                            // keeping them apart from the 0 and 1 the booking branch returns; any
                            // other value becomes 9999. Only 0, the successful queue entry,
                            // notifies schema owners.
                            returnCode = SchemaManager.Instance.QueueEventByRequest(requestCode);
                            switch (returnCode)
                            {
                                case 0:
                                    {//bokad
                                        returnCode = 10;
                                        SendRequestBookedMessageToSchemaAdmins(tmpRem);
                                        break;
                                    }
                                case 1:
                                    {//redan ögo
                                        returnCode = 11;
                                        break;
                                    }
                                case 2:
                                    {//cant ög, fel start och slut tid.
                                        returnCode = 12;
                                        break;
                                    }
                                default:
                                    {
                                        returnCode = 9999;
                                        break;
                                    }
                            }
                        }
                        else
                        {
                            returnCode = 1;//bokningen försöker svara med fel telenr...
                        }
                    }
                    else if (flagType == Constants.RequestEventMappingType.RequestChange.ToString())
                    {
                        // Cancellation replies skip the phone check here and pass on the converted
                        // number as the recipient of the admin confirmation.
                        returnCode = HandleRequestChange(requestCode, teleNumber, splitMessage, tmpRem, fromCompany, emailAddress, ref smsOutMessage, smsConvertedTeleNumber);
                    }
                    else if (flagType == Constants.RequestEventMappingType.RequestBookingToBookableItem.ToString())
                    {
                        // Bookable-item requests also skip the phone check, and the booking call's
                        // value becomes the return code.
                        SmsReceivedItemsDB.Instance.CreateSmsReceivedItems(requestCode, DateTime.Now, teleNumber, 2, fromCompany);
                        returnCode = SchemaManager.Instance.BookUserToBookableEvent(requestCode, tmpRem.FkEventId, ref smsOutMessage, tmpUser.pkId);

                    }
                    else
                    {
                        // Unknown mapping types are only logged, with an empty company id, and the
                        // method returns 0.
                        SmsReceivedItemsDB.Instance.CreateSmsReceivedItems(requestCode, DateTime.Now, teleNumber, 7, "");
                    }
                }
            }
            
            return returnCode;
        }

        /// <summary>
        /// Looks up the mapping by the exact code string; HandleIncomingSmsCode treats a null
        /// result as code -1.
        /// </summary>
        public tblRequestEventMapping GetRequestEventMappingFromCode(string code)
        {
            return RequestEventMappingDB.Instance.GetRequestEventMappingFromCode(code); 
        }
        #endregion

        ////////////////////////////////////////////////////////////////////////
        //HELPER METHODS
        ////////////////////////////////////////////////////////////////////////


        public MessageManager.EmailAndSms GenerateMessageObjectForSending(string cellNumber, string subject, string smsText, MessageTypesId  mType, string companyId, string emailAddress)
        {
            // The overload chain fills in defaults: sending time now, emailText equal to smsText,
            // and an empty requestCode. It ends in the nine-argument builder, which only copies
            // its arguments into a new EmailAndSms.
            return GenerateMessageObjectForSending(cellNumber, subject, smsText, mType, companyId, System.DateTime.Now, emailAddress);
        }
        public MessageManager.EmailAndSms GenerateMessageObjectForSending(string cellNumber, string subject, string smsText, MessageTypesId mType, string companyId,System.DateTime sendingTime, string emailAddress)
        {
            return GenerateMessageObjectForSending(cellNumber, subject, smsText, mType,companyId,sendingTime,emailAddress,smsText);
        }
        //Generates the messageobejct that is to send email and or sms later on...
        public MessageManager.EmailAndSms GenerateMessageObjectForSending(string cellNumber,string subject, string smsText,  MessageTypesId mType, string companyId ,System.DateTime sendingTime, string emailAddress,string emailText)
        {
            string requestCode = "";
            return GenerateMessageObjectForSending(cellNumber, subject, smsText,requestCode, mType, companyId, sendingTime, emailAddress, emailText);
        }
        public MessageManager.EmailAndSms GenerateMessageObjectForSending(string cellNumber, string subject, string smsText,string requestCode, MessageTypesId mType, string companyId, System.DateTime sendingTime, string emailAddress, string emailText)
        {
            return new EmailAndSms
            {
                cellNumber = cellNumber,
                smsText = smsText,
                mType = mType,
                companyId = companyId,
                sendingTime = sendingTime,
                emailAddress = emailAddress,
                emailText = emailText,
                subject = subject,
                requestCode = requestCode
            };
        }

        public string SendSmsFromGlobalCompany(string cellNumber, string message)
        {
            // Looks up the global company by name and checks that its admin user exists, though
            // the admin is not used further. The message is then sent as both email and SMS with
            // an empty email address, and the SMS gets no company footer because CreateAndSendSms
            // skips the footer for the global company. Returns ok, the failure lines from
            // GenerateResponseMessageFromSend, or a not-found text.
            string GLOBAL_COMPANY_NAME = "__Ixnerix System Global";
            string GLOBAL_ADMIN_NAME = "__Global Admin";
            tblCompany comp = CompanyManager.Instance.GetCompanyByName(GLOBAL_COMPANY_NAME);
            if (comp != null)
            {
                if (comp.tblUsers.FirstOrDefault(u => u.UserName == GLOBAL_ADMIN_NAME) != null)
                {
                    string emailText = "";
                    MessageManager.MessageTypesId mId = MessageManager.MessageTypesId.UNKNOWN;
                    string companyId = comp.pkId;
                    DateTime sendingTime = System.DateTime.Now;
                    string emailAdress = "";
                    string subject = "";

                    MessageManager.EmailAndSms mObj = GenerateMessageObjectForSending(cellNumber, subject, message, mId, companyId, sendingTime, emailAdress, emailText);
                    return GenerateResponseMessageFromSend(SendMessage(mObj, true, true));
                }
                return "Ingen användare hittas";
            }
            return "Inget företag hittades";
        }

      /// <summary>
      /// Manager classen för allt som skickars som sms...
      /// Genererar ett sms från det meddelande som är en korrekt modell.
      /// </summary>
      /// <param name="msgObjekt">Modellen som innehåller all informaiton som ska skickas som sms.</param>
        public string CreateAndSendSms(EmailAndSms msgObjekt, bool includeCompanyFooter, string currentUser = null)
        {

            // ReturnCode stays 999 when the number is empty or all zeros, or when SmsManager.Send
            // reports failure; on success it becomes the provider's status string.
            string ReturnCode = "999";

            if (!string.IsNullOrEmpty(msgObjekt.cellNumber) && msgObjekt.cellNumber != "0000000000")
            {
                try
                {
                    tblCompany tmpComp = CompanyManager.Instance.GetCompanyById(msgObjekt.companyId);
                    // The footer is appended to msgObjekt.smsText itself, so both the caller's
                    // object and the logged text include it. Lookup errors are swallowed, and the
                    // SMS then goes out without a footer.
                    if (tmpComp != null && tmpComp.Name != "__Ixnerix System Global" && includeCompanyFooter)
                    {
                        msgObjekt.smsText += Ixnerix.Common.Util.GetMessageFooter(tmpComp.Name , currentUser);
                    }
                }
                catch { }

            // The send time is passed as null here, so msgObjekt.sendingTime only reaches the log.
            Ixnerix.BusinessLogic.Sms.Telenor.Sms sms = new Ixnerix.BusinessLogic.Sms.Telenor.Sms(System.Configuration.ConfigurationManager.AppSettings["SmsCustomerId"], System.Configuration.ConfigurationManager.AppSettings["SmsPassword"], System.Configuration.ConfigurationManager.AppSettings["SmsSendNumber"], msgObjekt.smsText, null);
            sms.Recipient.Add(msgObjekt.cellNumber);
            if (Ixnerix.BusinessLogic.Sms.SmsManager.Send(sms))
            {
                int returncode = -1;
                // int.TryParse writes 0 to its out argument when parsing fails, so a non-numeric
                // status is logged as 0, not -1.
                int.TryParse(sms.Response.Status, out returncode);
                // Only successful sends are logged to the sent-SMS table, with the message type
                // stored as its enum number.
                SmsSentItemsDB.Instance.CreateSmsSentItems(msgObjekt.smsText, msgObjekt.sendingTime, msgObjekt.cellNumber, (int)msgObjekt.mType, returncode,msgObjekt.companyId);

                    ReturnCode = sms.Response.Status;
            }
            }
            return ReturnCode;
        }

        /// <summary>
        /// Sends with the company footer on; the single-argument calls in this class resolve to
        /// this overload.
        /// </summary>
        public string CreateAndSendSms(EmailAndSms msgObjekt, string currentUser = null)
        {
            return CreateAndSendSms(msgObjekt, true, currentUser);
        }

        /// <summary>
        /// Composes a plain-text notice of a company created through the wizard, with date,
        /// company, admin name, phone and email, and sends it through SendMailViaGoogle. It returns
        /// true on every path that ends normally, including when either argument is null or the
        /// admin has no extended profile; in those cases nothing is sent.
        /// </summary>
        public bool SendWizardCreatedMailAsRobotMail(tblUsers AdminUser, tblCompany cmp) {

            if (cmp != null && AdminUser != null) {
                string from = "team@vendor.example";
                string to = AdminUser.Email;
                string company = cmp.Name;
                string user = AdminUser.FullName;
                tblUsersExtended tmpExtended = AdminUser.tblUsersExtended.FirstOrDefault();
                if (tmpExtended != null) {
                    string phone = tmpExtended.cellPhone;
                        
                        string subject = "Nytt företag skapat med Wizard: "+company;

                        string vikingBody = "";
                        vikingBody += "Datum: "+DateTime.Now.ToString()+"\r\n";
                        vikingBody += "Företag: "+ company+"\r\n";
	                    vikingBody += "Namn: "+user+"\r\n";
	                    vikingBody += "Tele: "+phone+"\r\n";
	                    vikingBody += "Email: "+to+"\r\n";
                        vikingBody += "Meddelande: Skapat via wizard\r\n";
	                    vikingBody += "\r\n";
	                    vikingBody += "UrlReferrer: portal.example/wizard.aspx\r\n";
                        vikingBody += "\r\n";
                        vikingBody += "In url: Skapat via wizard \r\n";

                        Email.EmailManager.SendMailViaGoogle(vikingBody, from, subject);
                        return true;
                }
                return true;
            }
            return true;
        }
        public string GetRequestCode()
        {
            try
            {
                tblRequestCode tmpReqCode = RequestEventMappingDB.Instance.CreateNewRequestCode(); ;

                // Asks the data layer for a new code record and joins its letter to its number
                // formatted with 000#, which pads to at least four digits: letter A with number 42
                // gives A0042. Any failure is logged and null is returned.
                return tmpReqCode.currentLetter.ToString() + tmpReqCode.currentNumber.ToString("000#");
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetRequestCode", e);
                return null;
            }
        }

        /// <summary>
        /// True when the email or sms entry is ok. A channel that was not requested keeps its
        /// preset ok and so counts as a success, while an SMS entry from CreateAndSendSms is ok
        /// only if the provider status string is ok. Null or empty input gives false, and a
        /// non-empty dictionary lacking either key throws.
        /// </summary>
        public bool CheckResponseIfAnythingWentThrough(Dictionary<string, string> response)
        {
            bool anyGood = false;
            if (response == null || (!response.Any()))
            {
                return false;
            }
            if (response["email"] != null && response["email"] == "ok")
            {
                anyGood = true;
            }
            if (response["sms"] != null && response["sms"] == "ok")
            {
                anyGood = true;
            }
            return anyGood;

        }

        /// <summary>
        /// Reduces a send result to ok or to one failure line per channel. An SMS status of 0 also
        /// counts as success here: {email: ok, sms: 0} gives ok, while {email: ok, sms: 999} gives
        /// the SMS failure line. The internal entry is not checked.
        /// </summary>
        public string GenerateResponseMessageFromSend(Dictionary<string, string> response)
        {
            string responseMessage = "";
            if (response == null || response.Count() < 1)
            {
                return "Något har gått fel.";
            }
            if (response["email"] != null && response["email"] != "ok")
            {
                responseMessage += "E-post kunde inte skickas" + Environment.NewLine;
            }
            if (response["sms"] != null && response["sms"] != "0" && response["sms"] != "ok")
            {
                responseMessage += "SMS kunde inte skickas" + Environment.NewLine;
            }
            if (string.IsNullOrEmpty(responseMessage))
            {
                return "ok";
            }
            return responseMessage;
        }

        /// <summary>
        /// Hands a new random password to ChangeUserPswrd before sending, and the email and SMS
        /// carry the same text containing it. Returns false on any exception, true when the user is
        /// not found, and otherwise whether at least one channel reports ok.
        /// </summary>
        public bool SendLoginToUserViaGoogle(string userLogin, string companyId)
        {
            try
            {

                tblUsers user = UserManager.Instance.GetUserByUserLogin(userLogin);
                if (user != null)
                {
                    string password = Ixnerix.Common.Util.GetRandomPassword();
                    new UserManger().ChangeUserPswrd(user.pkId, password);
                    string emailText = string.Format(@"Hej {0}. Användarnamn: '{1}' och lösenord: '{2}'. " + Environment.NewLine + "Adress: www.portal.example", user.FirstName, user.UserName, password);
                    // A user without any extended profile makes FirstOrDefault return null and
                    // this property read throw, which the catch turns into false.
                    string cellPhone = user.tblUsersExtended.FirstOrDefault().cellPhone;

                    MessageManager.EmailAndSms msg = new MessageManager.EmailAndSms();

                    msg.subject = "Inloggningsuppgifter från Ixnerix";
                    msg.cellNumber = cellPhone;
                    msg.smsText = emailText;
                    msg.mType = MessageTypesId.USER_LOGIN_SEND;
                    msg.companyId = companyId;
                    // The stored Email is used as it is here, while SendLoginToUser and
                    // SendLoginToUserSmsAndWizard pass it through TryToDecryptString first.
                    msg.emailAddress = user.Email;
                    msg.emailText = emailText;

                    return CheckResponseIfAnythingWentThrough(SendMessageViaGoogle(msg, true, true));
                }

            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName,e,new object[] { userLogin });
                return false;
            }
            return true;
        }


        /// <summary>
        /// Resets the password like SendLoginToUser, but only the SMS carries it. The email names
        /// the user and the activation end date, and says the password comes by SMS.
        /// </summary>
        public bool ResSendLoginToUserSmsAndWizard(string userLogin, string companyId,DateTime activaToDate){
            try
            {

                tblUsers user = UserManager.Instance.GetUserByUserLogin(userLogin);
                if (user != null)
                {
                    string password = Ixnerix.Common.Util.GetRandomPassword();
                    new UserManger().ChangeUserPswrd(user.pkId, password);
                    string emailText =
                        "Hej," + Environment.NewLine + Environment.NewLine +
                        "Ditt användarnamn är: {0}" + Environment.NewLine + 
                        "Ditt lösenord skickas via SMS till angivet nummer." + Environment.NewLine + Environment.NewLine +
                        "Logga in på www.portal.example" + Environment.NewLine + Environment.NewLine +
                        "Ditt konto är aktivt till den: " + activaToDate.ToShortDateString()+Environment.NewLine + Environment.NewLine +
                        "I demoversionen har du tillgång till följande moduler:"+Environment.NewLine +
                        "* Flerveckorsschema med Drag & Drop"+Environment.NewLine +
                        "* Ekonomiska rapporter" + Environment.NewLine +
                        "* Löneunderlag" + Environment.NewLine +
                        Environment.NewLine +
                        "Ring eller maila oss om du har frågor, saknar någon funktion eller önskar en kort demo av tjänsten. "+ Environment.NewLine +Environment.NewLine +
                        "Vi anpassar demon efter dina behov och håller den så kort som möjligt, vanligtvis runt 15 min." + Environment.NewLine + Environment.NewLine +
                        "Med vänliga hälsningar"+Environment.NewLine+
                        "Teamet bakom Exempeltjänsten";
                    // The SMS text is formatted at once with username and password; the email
                    // template is formatted only afterwards.
                    string smsText =
                    string.Format("Hej," + Environment.NewLine + Environment.NewLine + 
                        "Ditt användarnamn är: {0}" + Environment.NewLine + 
                        "Ditt lösenord är: {1}" + 
                        Environment.NewLine + Environment.NewLine + 
                        "Ring 08-000 00 00 om du har några frågor.", user.UserName, password);
                        
                    // The email template is built with a {0} placeholder and formatted here, so
                    // any other brace added to the template text would make string.Format throw.
                    emailText = string.Format(emailText, user.UserName);

                    string cellPhone = user.tblUsersExtended.FirstOrDefault().cellPhone;

                    MessageManager.EmailAndSms msg = new MessageManager.EmailAndSms();

                    msg.cellNumber = cellPhone;
                    msg.smsText = smsText;
                    msg.mType = MessageTypesId.USER_LOGIN_SEND;
                    msg.companyId = companyId;
                    msg.emailAddress = user.Email;
                    msg.emailText = emailText;

                    // The fourth argument is includeUserInfoInFooter, so the company footer is
                    // still appended to the SMS.
                    return CheckResponseIfAnythingWentThrough(SendMessage(msg, true, true, false));
                }

            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName,e, new object[] { userLogin });
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends email only, to a fixed sales address. With sendAsSMS false the sms entry stays ok,
        /// so the returned value is true whatever happened to the email.
        /// </summary>
        public bool SendEmailToIxnerixSalesWhenMoreAttemptsOnWizard(string email, string phone)
        {
            string message = string.Format("Följande email har försökt skapa konto ännu en gång: {0}" + Environment.NewLine + "Mobilnummer: {1}" + Environment.NewLine + Environment.NewLine, email, phone);
            MessageManager.EmailAndSms msg = new MessageManager.EmailAndSms();

            msg.mType = MessageTypesId.INTERNAL_MSG;
            msg.emailAddress = "sales@vendor.example";
            msg.emailText = message;
            msg.subject = "Konto finns redan, nytt försök att skapa testkonto.";

            return CheckResponseIfAnythingWentThrough(SendMessage(msg, true, false, false));
        }

        /// <summary>
        /// Uses the plaintext password the caller supplies and does not change it. It sends through
        /// the static-footer path, so the SMS gets no company footer and the email gets the
        /// static-footer flag.
        /// </summary>
        public bool SendLoginToUserSmsAndWizard(string userLogin, string companyId, string unhashedPassword)
        {
            try
            {

                tblUsers user = UserManager.Instance.GetUserByUserLogin(userLogin);
                if (user != null)
                {
                    string emailText =
                        "Hej," + Environment.NewLine + Environment.NewLine +
                        "Välkommen till Exempeltjänsten och din 2-veckors fria testperiod." + Environment.NewLine + Environment.NewLine +
                        "Ditt användarnamn är: {0}" + Environment.NewLine +
                        "Ditt lösenord skickas via SMS till angivet nummer." + Environment.NewLine + Environment.NewLine +
                        "Logga in på www.portal.example" + Environment.NewLine + Environment.NewLine +
                        "I demoversionen har du tillgång till följande moduler:" + Environment.NewLine +
                        "* Flerveckorsschema med Drag & Drop" + Environment.NewLine +
                        "* Ekonomiska rapporter" + Environment.NewLine +
                        "* Löneunderlag" + Environment.NewLine + 
                        Environment.NewLine +
                        "Ring eller maila oss om du har frågor, saknar någon funktion eller önskar en kort demo av tjänsten. " + Environment.NewLine + Environment.NewLine +
                        "Vi anpassar demon efter dina behov och håller den så kort som möjligt, vanligtvis runt 15 min." + Environment.NewLine + Environment.NewLine +
                        "Med vänliga hälsningar," + Environment.NewLine +
                        "Exempeltjänsten"+Environment.NewLine+
                        "Telefon: 08 - 000 00 00"+Environment.NewLine +
                        "Email: sales@vendor.example";

                    string smsText =
                        string.Format("Hej," + Environment.NewLine + Environment.NewLine +
                            "Välkommen till Exempeltjänsten." + Environment.NewLine + Environment.NewLine +
                            "Ditt användarnamn är: {0}" + Environment.NewLine +
                            "Ditt lösenord är: {1}" +
                            Environment.NewLine + Environment.NewLine +
                            "Ring 08-000 00 00 om du har några frågor." + Environment.NewLine + Environment.NewLine + 
                            "Vänliga hälsningar," + Environment.NewLine +
                            "Exempeltjänsten"
                            , user.UserName, unhashedPassword);


                    // Fills the username into the {0} placeholder, the same two-step formatting as
                    // in ResSendLoginToUserSmsAndWizard.
                    emailText = string.Format(emailText, user.UserName);

                    string cellPhone = user.tblUsersExtended.FirstOrDefault().cellPhone;

                    MessageManager.EmailAndSms msg = new MessageManager.EmailAndSms();

                    msg.cellNumber = cellPhone;
                    msg.smsText = smsText;
                    msg.mType = MessageTypesId.USER_LOGIN_SEND;
                    msg.companyId = companyId;
                    msg.emailAddress = TwoWay.TryToDecryptString(user.Email);
                    msg.emailText = emailText;

                    return CheckResponseIfAnythingWentThrough(SendMessageStaticFooter(msg, true, true, false));
                }

            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, e, new object[] { userLogin });
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same flow as SendLoginToUserViaGoogle, but sent through SendMessage: the email goes
        /// through EmailManager.Send with the company id, the SMS gets the company footer, and the
        /// address is decrypted first.
        /// </summary>
        public bool SendLoginToUser(string userLogin, string companyId)
        {
            try
            {

                tblUsers user = UserManager.Instance.GetUserByUserLogin(userLogin);
                if (user != null)
                {
                    string password = Ixnerix.Common.Util.GetRandomPassword();
                    new UserManger().ChangeUserPswrd(user.pkId, password);
                    string emailText = string.Format(@"Hej {0}. Användarnamn: '{1}' och lösenord: '{2}'. " + Environment.NewLine + "Adress: www.portal.example", user.FirstName, user.UserName, password);
                    string cellPhone = user.tblUsersExtended.FirstOrDefault().cellPhone;

                    MessageManager.EmailAndSms msg = new MessageManager.EmailAndSms();

                    msg.cellNumber = cellPhone;
                    msg.smsText = emailText;
                    msg.mType = MessageTypesId.USER_LOGIN_SEND;
                    msg.companyId = companyId;
                    msg.emailAddress = TwoWay.TryToDecryptString(user.Email);
                    msg.emailText = emailText;

                    return CheckResponseIfAnythingWentThrough(SendMessage(msg, true, true));
                }

            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, e, new object[] { userLogin });
                return false;
            }
            return true;
        }

        /// <summary>
        /// HÄMTAR SMS-LOGGEN FÖR UTGÅENDE SMS
        /// </summary>
        /// <param name="companyId">company id</param>
        /// <returns>error: null, success: list of tblSmsSentItems</returns>
        public List<tblSmsSentItems> GetSmsLogOutgoing(string companyId)
        {
            // Returns whatever the data layer's outgoing-log query gives for the company, called
            // with the fixed arguments 100 and 0.
            return new Ixnerix.DataAccessLayer.LogManager().GetSMSLogOutgoing(100, 0, companyId);
        }

        /// <summary>
        /// HÄMTAR SMS-LOGGEN FÖR UTGÅENDE SMS
        /// </summary>
        /// <returns>error: null, sussess: list of tblSMSSentItems</returns>
        public List<tblSmsSentItems> GetSmsLogOutgoing()
        {
            // Takes the company from the logged-in web user and returns null when nobody is logged
            // in; the call through Instance reaches this same singleton.
            if(Util.RetriveCurrentWebUser() != null) {
                string companyId = Util.RetriveCurrentWebUser().CompanyId;
                return MessageManager.Instance.GetSmsLogOutgoing(companyId);
            }

            return null;
        }

        /// <summary>
        /// HÄMTAR SMS-LOGGEN FÖR INKOMMANDE SMS
        /// </summary>
        /// <param name="companyId">company id</param>
        /// <returns>error: null, sussess: list of tblSmsReceivedItems</returns>
        public List<tblSmsReceivedItems> GetSmsLogIncoming(string companyId)
        {
            // Incoming counterpart of GetSmsLogOutgoing, with the same fixed arguments 100 and 0.
            return new Ixnerix.DataAccessLayer.LogManager().GetSMSLogIncoming(100, 0, companyId);
        }

        /// <summary>
        /// HÄMTAR SMS-LOGGEN FÖR INKOMMANDE SMS
        /// </summary>
        /// <returns>error: null, sussess: list of tblSmsReceivedItems</returns>
        public List<tblSmsReceivedItems> GetSmsLogIncoming()
        {
            // Same logged-in guard as the outgoing log; returns null without a current web user.
            if(Util.RetriveCurrentWebUser() != null) {
                string companyId = Util.RetriveCurrentWebUser().CompanyId;
                return MessageManager.Instance.GetSmsLogIncoming(companyId);
            }

            return null;
        }

        /// <summary>
        /// Hämtar användaren utifrån telefonnummer.
        /// </summary>
        /// <param name="telnumber"></param>
        /// <returns></returns>
        public tblUsers GetUserFromNumber(string telnumber) {
            // SendSmsAsMsgToTaxiSchemaOwners uses this to turn the incoming number into the sender
            // of the forwarded mails; the number is passed unconverted.
            return UserManager.Instance.RetriveUserFromUsernameOrTele(telnumber);
        }

    }
}
