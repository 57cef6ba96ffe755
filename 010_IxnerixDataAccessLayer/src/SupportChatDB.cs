/*
 * Stores and reads support chat messages keyed by a session string and a user id, and each call
 * opens its own entity context through the shared singleton. Messages are added one at a time and
 * read back in creation order. Closing a session rewrites the session value of its messages to a
 * timestamped label, so a later GetChatList with the old session string finds none of them. Errors
 * are logged; the read then returns null and the writes return false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq;
using System.Data.Objects;

namespace Ixnerix.DataAccessLayer
{
    public class SupportChatDB
    {
        private static SupportChatDB _instance = new SupportChatDB();

        private SupportChatDB()
        {
        }

        public static SupportChatDB Instance  //singleton
        {
            get
            {
                return _instance;
            }
        }


        public List<tblSupportChat> GetChatList(string session, string userId)
        {
            // Stays null if the query throws, so callers must tell a null (failure) from an empty
            // list (no messages).
            List<tblSupportChat> list=null;
            try
            {
                using (IxnerixEntities objDataBase = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Both filters must match, and ordering by createDate gives the conversation
                    // in the order the messages were saved.
                    list = objDataBase.tblSupportChat
                        .Where(s=>s.session==session 
                        && s.fkUserId==userId).OrderBy(s=>s.createDate)
                        .ToList();
                }

            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName,
                "GetChatList", ex, new object[] { session, userId });

            }
            return list;
        }


        public bool CreateSupportChat(tblSupportChat msg)
        {
            bool isSucess = true;
            try
            { 
                using (IxnerixEntities objDataBase = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Only user id, sender name, session and message are copied from msg; the key
                    // is passed as 0 and the creation time is stamped here, so any createDate the
                    // caller set is ignored.
                    tblSupportChat chatMsg = tblSupportChat.CreatetblSupportChat(0, 
                        msg.fkUserId, msg.SenderName, msg.session, 
                        msg.message, DateTime.Now);
                    objDataBase.AddTotblSupportChat(chatMsg);
                    objDataBase.SaveChanges();
                }

            }
            catch (Exception ex)
            {
                isSucess = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName,
                "CreateSupportChat", ex, new object[] { msg });
                
            }
            return isSucess;
        }

        public bool CloseSupportChatSession(string session, string userId)
        {
            bool isSucess = true;
            try
            {
                using (IxnerixEntities objDataBase = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Loaded as tracked entities so that the session changes below are written by
                    // SaveChanges.
                    List<tblSupportChat> chatMessages = objDataBase.tblSupportChat
                        .Where(s => s.session == session
                        && s.fkUserId == userId).ToList();
                    DateTime d = System.DateTime.Now;
                    foreach (tblSupportChat msg in chatMessages)
                    {
                        // Every message gets the same label built from one timestamp, which keeps
                        // the closed messages grouped; the date format follows the server's
                        // current culture.
                        msg.session = "Chat session: " + d.ToString(); ;
                    }
                    // If no messages matched, nothing changes and the method still returns true.
                    objDataBase.SaveChanges();
                }

            }
            catch (Exception ex)
            {
                isSucess = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName,
                "CloseSupportChatSession", ex, new object[] { userId});

            }
            return isSucess;
        }

    }
}
