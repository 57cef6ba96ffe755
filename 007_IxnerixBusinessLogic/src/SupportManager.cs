/*
 * Serves support chat lists and FAQ lists through a read-through cache, and drops the matching
 * cache entry before each write so that the next read reloads from the database. Reads and writes
 * build their keys from the same strings, which keeps them in step.
 */
using System.Collections.Generic;
using Ixnerix.DataAccessLayer;

namespace Ixnerix.BusinessLogic
{
    public class SupportManager
    {
        /// <summary>
        /// The static initializer creates this eagerly, and the private constructor leaves Instance
        /// as the only way to reach it.
        /// </summary>
        private static SupportManager _instance = new SupportManager();
        private SupportManager(){}

        public static SupportManager Instance
        {
            get
            {
                return _instance;
            }
        }

        public List<tblSupportChat> GetChatList(string session, string userId)
        {
            // For session "s1" and user "u7" the key is "GetChatList_s1_u7"; the write methods
            // rebuild this exact string to drop the entry.
            string key = "GetChatList_" + session + "_" + userId;
            // The as cast gives null for a missing entry or one of another type, and either case
            // triggers a reload.
            List<tblSupportChat> list = CacheManager.RetriveCache(key) as List<tblSupportChat>;
            if(list == null)
            {
                list = SupportChatDB.Instance.GetChatList(session, userId);
                
                CacheManager.CreateCache(key, list); //CACHE
            }
            return list;
        }

        public bool CreateSupportChat(tblSupportChat msg)
        {
            // The entry is removed before the insert, using the message's own session and
            // fkUserId.
            CacheManager.DeleteCache("GetChatList_" + msg.session + "_" + msg.fkUserId);

            return SupportChatDB.Instance.CreateSupportChat(msg);
        }

        public bool CloseSupportChatSession(string session, string userId)
        {
            CacheManager.DeleteCache("GetChatList_" + session + "_" + userId);

            return SupportChatDB.Instance.CloseSupportChatSession(session, userId);
        }

        public List<tblFaq> GetFaqList(string langCode)
        {
            // There is no separator here, so langCode "en" gives the key "GetFaqListen".
            string key = "GetFaqList"+ langCode;
            List<tblFaq > list = CacheManager.RetriveCache(key) as List<tblFaq >;
            if (list == null)
            {
                list = SupportFaqDB.Instance.GetFaqList(langCode);

                CacheManager.CreateCache(key, list); //CACHE
            }
            return list;

        }

        public bool CreateFaqPost(tblFaq faq)
        {
            CacheManager.DeleteCache("GetFaqList" + faq.langCode);

            return SupportFaqDB.Instance.CreateFaqPost(faq);
        }

        public bool DeleteFaqPost(int pkId, string langCode)
        {
            // langCode is used only for the cache key and the delete itself goes by pkId, so
            // langCode must match the post's language for the cached list to be cleared.
            CacheManager.DeleteCache("GetFaqList" + langCode);

            return SupportFaqDB.Instance.DeleteFaqPost(pkId);
        }
    }
}
