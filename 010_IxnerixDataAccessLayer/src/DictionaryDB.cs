/*
 * Reads and writes localized text entries identified by key name and language code. Single-entry
 * lookups trim and lower-case both inputs and compare them with lower-cased columns, so " Title "
 * with "EN" finds a row stored as "title" and "en". Inserts store the already normalised values,
 * keeping later lookups consistent. Each method uses its own short-lived entity context, logs
 * failures through DBErrorLog with the declaring type name, and then falls back to null, false or
 * an empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Common;
using System.Data.EntityClient;
using System.Data.SqlClient;
using System.Data.Objects;
using System.Reflection;
using Ixnerix.DataAccessLayer;

namespace Ixnerix.DataAccessLayer
{
    public class DictionaryDB
    {
        /// <summary>
        /// Returns every entry for one language, or null on failure; a null languageCode throws on
        /// Trim inside the try, so it is logged and null is returned.
        /// </summary>
        public static List<tblDictionary> GetAllDictionarys(string languageCode)
        {
            List<tblDictionary> allDictionaries = null;

            try
            {
                languageCode = languageCode.Trim().ToLower();
                using (var entities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    allDictionaries = entities.tblDictionary.Where(e => e.languageCode.ToLower() == languageCode).ToList();
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), MethodBase.GetCurrentMethod().DeclaringType.FullName, e);
            }

            return allDictionaries;
        }

        /// <summary>
        /// Empty input yields an "invalid data" message, an unknown key yields a "missing key"
        /// message with the normalised values, a found row yields its valueName, and a failed query
        /// yields an empty string. Callers can display the result directly, but nothing in its type
        /// tells a message from a real translation.
        /// </summary>
        public static string GetDictionary(string keyName, string languageCode)
        {
            try
            {
                if (string.IsNullOrEmpty(keyName) || string.IsNullOrEmpty(languageCode))
                {
                    return "invalid data, key : " + keyName + " lang: " + languageCode;
                }

                keyName = keyName.Trim().ToLower();
                languageCode = languageCode.Trim().ToLower();

                using (var entities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // FirstOrDefault keeps duplicate rows harmless when reading: if several share
                    // the key and language, one of them is returned without error.
                    tblDictionary returnVal = entities.tblDictionary.Where(e => e.keyName.ToLower() == keyName && e.languageCode.ToLower() == languageCode).FirstOrDefault();
                    
                    if (returnVal == null)
                    {
                        return "missing key : " + keyName + " lang: " + languageCode;
                    }
                    else
                    {
                        return returnVal.valueName;
                    }
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), MethodBase.GetCurrentMethod().DeclaringType.FullName, e);
            }
            return "";
        }

        /// <summary>
        /// Inserts a new entry after normalising key and language, storing value as given; no check
        /// for an existing key is made here, and CheckIfDictionaryExists is the separate lookup for
        /// that.
        /// </summary>
        public static bool CreateDictionary(string keyName, string value, string languageCode)
        {
            try
            {
                if (string.IsNullOrEmpty(keyName) || string.IsNullOrEmpty(languageCode))
                {
                    return false;
                }

                keyName = keyName.Trim().ToLower();
                languageCode = languageCode.Trim().ToLower();

                using (var entities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {

                    var dic = tblDictionary.CreatetblDictionary(0, keyName, value, languageCode, false);

                    entities.AddTotblDictionary(dic);
                    entities.SaveChanges();
                    return true;
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), MethodBase.GetCurrentMethod().DeclaringType.FullName, e);
                return false;
            }
        }

        /// <summary>
        /// Uses the same normalised lookup as GetDictionary but returns the row itself, or null for
        /// empty input, no match or failure.
        /// </summary>
        public static tblDictionary CheckIfDictionaryExists(string keyName, string languageCode)
        {
            try
            {
                if (string.IsNullOrEmpty(keyName) || string.IsNullOrEmpty(languageCode))
                {
                    return null;
                }

                keyName = keyName.Trim().ToLower();
                languageCode = languageCode.Trim().ToLower();

                using (var entities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    return entities.tblDictionary.Where(e => e.keyName.ToLower() == keyName && e.languageCode.ToLower() == languageCode).FirstOrDefault();
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), MethodBase.GetCurrentMethod().DeclaringType.FullName, e);
                return null;
            }
        }

        /// <summary>
        /// Writes dic's values over the stored row identified by dic.pkId; when dic carries no
        /// EntityKey, one is built from pkId so that an object created outside any context can
        /// still be attached.
        /// </summary>
        public static bool UpdateDictionary(tblDictionary dic)
        {
            bool retVal = true;
            try
            {
                using (var entities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Force an EntityKey if it's null
                    if (dic.EntityKey == null)
                    {
                        dic.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblDictionary", "pkId", dic.pkId);
                    }

                    entities.Attach(new tblDictionary { pkId = dic.pkId, EntityKey = dic.EntityKey });
                    // ApplyPropertyChanges copies dic's scalar values onto the attached stub, and
                    // every non-key column is then marked modified so that all are updated.
                    entities.ApplyPropertyChanges(dic.EntityKey.EntitySetName, dic);
                    entities.ObjectStateManager.GetObjectStateEntry(dic.EntityKey).ChangeState(EntityState.Modified);
                    entities.SaveChanges();
                }
            }
            catch (Exception e)
            {
                retVal = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), MethodBase.GetCurrentMethod().DeclaringType.FullName, e);
            }
            return retVal;
        }
    }
}
