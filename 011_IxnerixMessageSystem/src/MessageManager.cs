/*
 * Reads, sends, marks and deletes internal messages by combining the LINQ to SQL context in the db
 * field with short-lived IxnerixEntities contexts that reach the deletion flags and the listing
 * procedures. Each query projects rows into Mail objects, and because the Mail constructor runs
 * its own lookup per row, a list of n messages costs n extra queries. Read marking and deletion
 * decide by the logged-in web user from Util.RetriveCurrentWebUser, not by the userId passed to
 * the bulk methods. Most methods swallow exceptions and report failure as null, false or zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixnerix.DataAccessLayer;

namespace Ixnerix.MessageSystem
{
    /// <summary>
    /// Skickar mail inom egna IXNERIX systemet.
    /// </summary>
    public class MessageManager
    {
        #region Variabler
        public static string ConnectionString
        {
            // MultipleActiveResultSets=True lets the single connection behind db keep several
            // result sets open at once.
            get { return IxnerixEntitiesFactory.GetConnectionStringSqlClient() + ";MultipleActiveResultSets=True"; }
        }

        /// <summary>
        /// One context per MessageManager instance, shared by every method here; it tracks loaded
        /// rows, so a SubmitChanges in one method also writes pending edits left by another.
        /// </summary>
        DbMessagesDataContext db = new DbMessagesDataContext(MessageManager.ConnectionString);
        #endregion

        public int GetNewMailCount(string userId)
        {
            int i = 0;
            try
            {
                // Counts only rows addressed to userId whose IsRead is false; any failure yields 0
                // instead of an exception.
                if (db.tblMsgs != null)
                    i = db.tblMsgs.Count(m => m.fkUserIdTo == userId && m.IsRead == false);
            }
            catch 
            {
                i = 0;
            }

            return i;
        }

        public List<Mail> GetUserMailSubject(string userId, int count)
        {
            try
            {
                // Newest first, then the first count rows, so count 0 gives an empty list; any
                // exception returns null instead of a list.
                List<Mail> i = (from m in db.tblMsgs
                                where m.fkUserIdTo == userId
                                orderby m.SendDate descending
                                select new Mail(m)).Take(count).ToList();

                return i;
            }
            catch 
            {
                return null;
            }
        }

        public List<Mail> GetUserMailSent(string userId, int count)
        {
            try
            {
                // Same as GetUserMailSubject but filtered on the sender column, listing mail
                // userId has sent.
                List<Mail> i = (from m in db.tblMsgs
                                where m.fkUserIdFrom == userId
                                orderby m.SendDate descending
                                select new Mail(m)).Take(count).ToList();

                return i;
            }
            catch
            {
                return null;
            }
        }

        public bool SendMail(Mail m)
        {
            try
            {
                // ConvertToTblMail gives a Mail without pkId a new GUID key; if the key already
                // exists the insert fails and false is returned.
                db.tblMsgs.InsertOnSubmit(m.ConvertToTblMail());
                db.SubmitChanges();
                return true;
            }
            catch(Exception ex)
            {
                return false;
            }
        }

        public bool UpdateMailStatus(Mail m)
        {
            try
            {
                // Only Subject is copied onto the stored row, which is the field
                // GetMailByMapIdNotHandled inspects for the "(behandlad)" marker. A missing row
                // makes msg null, the next line throws and false is returned.
                tblMsg msg = db.tblMsgs.FirstOrDefault(c => c.pkId == m.pkId);
                msg.Subject = m.Subject;

                db.SubmitChanges();
                return true;
            }
            catch
            {
                return false;
            }
        }

        public Mail GetMail(string pkId)
        {
            try
            {
                return new Mail(db.tblMsgs.FirstOrDefault(x => x.pkId == pkId));   
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Hämtar en sammanställning av användarens alla mail.
        /// </summary>
        public List<pListMessages_Result> ListUserMessages(string userId)
        {
            // Runs pListMessages for userId on its own IxnerixEntities context; on failure the
            // error is logged with userId and null is returned.
            List<pListMessages_Result> list = null;
            try
            {
                using (IxnerixEntities db = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    list = db.pListMessages(userId).ToList();
            }
            catch(Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "ListUserMessages", ex, new object[] { userId });
            }

            return list;
        }

        /// <summary>
        /// Skapar en lista över de användare som en inloggad användare kan kontakta med ett nytt mail.
        /// </summary>
        public List<pListAvailableUsersForMessage_Result> ListUsersToMessage(string userId)
        {
            List<pListAvailableUsersForMessage_Result> list = null;
            try
            {
                using (IxnerixEntities db = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    list = db.pListAvailableUsersForMessage(userId).ToList();
            }
            catch (Exception ex)
            {
                // list is assigned only after ToList completes, so the list logged here is null.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "ListUsersToMessage", ex, new object[] { userId, list });
            }

            return list;
        }

        /// <summary>
        /// Hämtar alla mail för ett specifikt projekt som ännu inte har avhandlats.
        /// </summary>
        public List<Mail> GetMailByMapIdNotHandled(string mapId)
        {
            try
            {
                // The Contains test is a substring match, so "(behandlad)" anywhere in the subject
                // counts as handled.
                return (from m in db.tblMsgs
                        where m.requestMapId == mapId &&
                              m.Subject.Contains("(behandlad)") == false
                        select new Mail(m)).ToList();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Hämtar ett meddelande och markerar det samtidigt som läst.
        /// </summary>
        public Mail GetMailAndMarkAsRead(string pkId)
        {
            try
            {
                Mail m = GetMail(pkId); //Ej läst denna. Alltså markera först och hämta sedan igen.
                string userId = Util.RetriveCurrentWebUser().pkId;
                // Anyone who is neither recipient nor sender gets null, and so does a missing
                // message, whose empty Mail matches no user. A sender passes, but MailMarkAsRead
                // sets IsRead only for the recipient.
                if (m.fkUserIdTo != userId && m.fkUserIdFrom != userId)
                    return null;
                MailMarkAsRead(m);
                m = GetMail(pkId);

                return m;
            }
            catch 
            {
                return null;
            }
        }

        public bool DeleteAllReadMail(string userId)
        {
            try
            {
                List<Mail> l = (from m in db.tblMsgs
                                where m.fkUserIdTo == userId &&
                                      m.IsRead == true
                                orderby m.SendDate descending
                                select new Mail(m)).ToList();

                // Each DeleteMail call reports its own failure as false, which this loop ignores,
                // so the method still returns true.
                foreach (Mail m in l)
                {
                    DeleteMail(m.pkId);
                }

                return true;
            }
            catch 
            {
                return false;
            }
        }

        public bool DeleteAllReadMailSent(string userId)
        {
            try
            {
                // Sent mail the recipient has read; DeleteMail marks IsDeletedSender, and the row
                // is removed only if the recipient had already deleted it.
                List<Mail> l = (from m in db.tblMsgs
                                where m.fkUserIdFrom == userId &&
                                      m.IsRead == true
                                orderby m.SendDate descending
                                select new Mail(m)).ToList();

                foreach (Mail m in l)
                {
                    DeleteMail(m.pkId);
                }

                return true;
            }
            catch 
            {
                return false;
            }
        }

        public bool DeleteAllMailSent(string userId)
        {
            try
            {
                // Every message userId sent, read or not, goes to DeleteMail.
                List<Mail> l = (from m in db.tblMsgs
                                where m.fkUserIdFrom == userId
                                orderby m.SendDate descending
                                select new Mail(m)).ToList();

                foreach (Mail m in l)
                {
                    DeleteMail(m.pkId);
                }

                return true;
            }
            catch 
            {
                return false;
            }
        }

        public bool MarkAllMailAsRead(string userId)
        {
            try
            {
                List<Mail> l = (from m in db.tblMsgs
                                where m.fkUserIdTo == userId &&
                                      m.IsRead != true
                                orderby m.SendDate descending
                                select new Mail(m)).ToList();

                // Each MailMarkAsRead call saves its own row with a separate SubmitChanges.
                foreach (Mail m in l)
                {
                    MailMarkAsRead(m);
                }

                return true;
            }
            catch 
            {
                return false;
            }
        }

        public bool MailMarkAsRead(Mail m)
        {
            try
            {
                string userId = Util.RetriveCurrentWebUser().pkId;
                
                // For anyone but the recipient nothing is saved and false comes back. The row is
                // fetched again by pkId because m is a Mail copy, not the tracked tblMsg.
                if (m.fkUserIdTo == userId)
                {
                    db.tblMsgs.FirstOrDefault(x => x.pkId == m.pkId).IsRead = true;
                    db.SubmitChanges();
                    return true;
                }
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Tar bort ett mail. Sätter flaggan arkiverad på.
        /// </summary>
        public bool DeleteMail(string pkId)
        {
            try
            {
                string userId = Util.RetriveCurrentWebUser().pkId; //Den inloggade användaren.

                // A null or empty pkId changes nothing and still returns true.
                if(!string.IsNullOrEmpty(pkId))
                {
                    // The deletion flags are reached through this local context, which hides the
                    // db field inside this block; the final removal goes through this.db.
                    using (IxnerixEntities db = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        // A missing row leaves msg null, the next check throws, and the method
                        // returns false.
                        var msg = db.tblMsg.Where(l => l.pkId == pkId).FirstOrDefault();

                        if(msg.fkUserIdTo == userId)
                        {
                            msg.IsDeletedReceiver = true;
                            db.SaveChanges();
                        }

                        // When the user is both sender and recipient, both flags are set in one
                        // call.
                        if(msg.fkUserIdFrom == userId)
                        {
                            msg.IsDeletedSender = true;
                            db.SaveChanges();
                        }

                        // Once both parties have deleted it, the row itself is removed; until then
                        // only the flags record the deletion.
                        if ( msg.IsDeletedSender == true && msg.IsDeletedReceiver == true )
                        {
                            this.db.tblMsgs.DeleteOnSubmit(this.db.tblMsgs.FirstOrDefault(x => x.pkId == pkId));
                            this.db.SubmitChanges();
                        }
                    }
                }

                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
