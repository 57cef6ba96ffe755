#region

using System.Collections.Generic;

using Ixnerix.Common;
using Ixnerix.DataAccessLayer;

#endregion

namespace Ixnerix.BusinessLogic
{
    /// <summary>
    /// Summary description for DictionaryManager.
    /// </summary>
    public class DictionaryManager
    {
        /// <summary>
        /// Gets a specific value from the dictionary table.
        /// </summary>
        /// <param name="keyName">The tableName.</param>
        /// <returns>
        /// The value corresponding to the key.
        /// </returns>
        public static string GetDictionary(string keyName, string languageCode, bool isHtml)
        {
            // One cache entry per key and language. SetDictionary deletes this same key format, so
            // the two must stay in step. The isHtml flag does not affect the key or the lookup.
            string key = "GetLabel_" + keyName + "_" + languageCode;
            var cacheList = CacheManager.RetriveCache(key) as string;

            // Unlike GetAllDictionarys, a null value is also cached here, so a missing label is
            // not looked up again until the entry is cleared.
            if (cacheList == null)
            {
                var value = DictionaryDB.GetDictionary(keyName, languageCode);
                CacheManager.CreateCache(key, value);
                return value;
            }

            return cacheList;
        }

        /// <summary>
        /// Gets all values from the dictionary table.
        /// </summary>
        /// <param name="languageCode">The language code, (SE/EN).</param>
        /// <returns>The values or null.</returns>
        public static List<tblDictionary> GetAllDictionarys(string languageCode)
        {
            string key = "GetAllDictionarys_" + languageCode;
            var cacheList = CacheManager.RetriveCache(key) as List<tblDictionary>;

            if (cacheList == null)
            {
                var values = DictionaryDB.GetAllDictionarys(languageCode);

                // A null result is not cached, so a failed load is retried on the next call.
                if (values != null)
                {
                    CacheManager.CreateCache(key, values);
                }

                return values;
            }

            return cacheList;
        }

        /// <summary>
        /// Gets a value from the dictionary table.
        /// </summary>
        /// <param name="keyName">The tableName.</param>
        /// <param name="languageCode">The language code, (SE/EN).</param>
        /// <returns>The value or empty.</returns>
        public static string GetDictionary(string keyName, string languageCode)
        {
            return GetDictionary(keyName, languageCode, false);
        }

        /// <summary>
        /// Sets a language label..
        /// </summary>
        /// <param name="keyName">The tableName</param>
        /// <param name="value">The new value.</param>
        /// <param name="languageCode">The language code, (SE/EN)</param>
        public static bool SetDictionary(string keyName, string value, string languageCode)
        {
            return SetDictionary(keyName, value, languageCode, false);
        }

        /// <summary>
        /// Sets a value in the dictionary table.
        /// </summary>
        /// <param name="keyName">The tableName.</param>
        /// <param name="value">The value.</param>
        /// <param name="languageCode">The language code, (SE/EN).</param>
        /// <param name="isHtml"></param>
        public static bool SetDictionary(string keyName, string value, string languageCode, bool isHtml)
        {
            // Both the single-label entry and the full-language list are cleared before writing. A
            // failed write therefore still leaves the caches cleared, and the next read reloads
            // from the database.
            CacheManager.DeleteCache("GetLabel_" + keyName + "_" + languageCode);
            CacheManager.DeleteCache("GetAllDictionarys_" + languageCode);

            // An existing row is updated, otherwise a new row is created, so the key and language
            // pair keeps one row per call path.
            var entry = DictionaryDB.CheckIfDictionaryExists(keyName, languageCode);

            if (entry != null)
            {
                entry.valueName = value;
                return DictionaryDB.UpdateDictionary(entry);
            }
            else
            {
                return DictionaryDB.CreateDictionary(keyName, value, languageCode);
            }            
        }
    }
}
