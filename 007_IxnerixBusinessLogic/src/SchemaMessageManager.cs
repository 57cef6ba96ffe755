/*
 * Wraps the schema message data calls so that each one catches any exception, logs it with the
 * current web user, the class and method name and the call's arguments, and then returns null or
 * false instead of throwing. Creating a series saves one first message and then one repeat per
 * extra date. Each repeat records the first message's pkId in originalPkId. The update and delete
 * calls pass a pkId, and sometimes a date, straight to the data layer, which decides which rows
 * are affected.
 */
using System;
using System.Collections.Generic;
using Ixnerix.DataAccessLayer;

namespace Ixnerix.BusinessLogic
{
    public class SchemaMessageManager
    {
        /// <summary>
        /// Parses the date string and saves a new message with id -1, where userId is passed as
        /// both of its user fields and DateTime.Now is passed for both of its timestamps.
        /// </summary>
        public static tblSchemaMessage CreateMessage(String currentDate, String message, String userId, String schemaId)
        {
            try
            {
                DateTime date;
                // The TryParse result is ignored, so a string that does not parse leaves date at
                // DateTime.MinValue and the message is still saved with that date.
                DateTime.TryParse(currentDate, out date);
                tblSchemaMessage sm = tblSchemaMessage.CreatetblSchemaMessage(-1, date, message, false, userId, userId, DateTime.Now, DateTime.Now, schemaId);
                
                SchemaMessageDB.CreateSchemaMessage(sm);

                return sm;
            }
            catch (Exception e)
            {
                // The raw string arguments are logged as received, and the null return is how
                // callers learn that the save did not complete.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), typeof(SchemaMessageManager).FullName, "CreateMessage", e, currentDate, message, userId, schemaId);
                return null;
            }
        }

        /// <summary>
        /// Works like CreateMessage, but takes an already parsed date and links the new row to the
        /// message it repeats through originalPkId.
        /// </summary>
        public static tblSchemaMessage CreateRepeatedMessages(DateTime currentDate, String message, String userId, String schemaId, int pkId)
        {
            try
            {   
                tblSchemaMessage sm = tblSchemaMessage.CreatetblSchemaMessage(-1, currentDate, message, false, userId, userId, DateTime.Now, DateTime.Now, schemaId);
                // This is set before CreateSchemaMessage so that the saved row carries the link.
                sm.originalPkId = pkId;
                SchemaMessageDB.CreateSchemaMessage(sm);
                return sm; 
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), typeof(SchemaMessageManager).FullName, "CreateMessage", e, currentDate, message, userId, schemaId);
                return null;
            }
        }

        /// <summary>
        /// Returns the first message followed by the repeats in dateList order; with an empty
        /// dateList the list holds only the first message.
        /// </summary>
        public static List<tblSchemaMessage>CreateMessages(String currentDate, String message, List<DateTime> dateList,  String userId, String schemaId)
        {
            // If the first message fails, sm is null and null is returned, because the repeats
            // need its pkId.
            tblSchemaMessage sm = CreateMessage(currentDate, message, userId, schemaId);
            if (sm == null)
                return null;
            List<tblSchemaMessage> sList = new List<tblSchemaMessage>{sm};
            foreach (DateTime date in dateList)
            {
                // sm.pkId is read only after CreateMessage has run its save call, and every repeat
                // gets that same value.
                tblSchemaMessage sme = CreateRepeatedMessages(date, message, userId, schemaId, sm.pkId);
                // A repeat that fails is added as null, so the list length is always
                // dateList.Count + 1, but its elements after the first may be null.
                sList.Add(sme);
            }

           
            return sList;
        }

        /// <summary>
        /// This is an instance method, unlike the create, update and delete methods, so callers
        /// need a SchemaMessageManager object; on error it returns null rather than an empty list.
        /// </summary>
        public List<tblSchemaMessage> GetMessageFromDateAndSchema(DateTime startDate, DateTime endDate, String schemaId)
        {
            try
            {
                return SchemaMessageDB.GetMessageFromDateAndSchema(startDate, endDate, schemaId);
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "GetMessageFromDateAndSchema", e, startDate, endDate, schemaId);
                return null;
            }
        }

        public tblSchemaMessage RetriveMessage(int pkId)
        {
            try
            {
                return SchemaMessageDB.RetriveSchemaMessage(pkId);
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "RetriveMessage", e, pkId);
                return null;
            }
        }

        /// <summary>
        /// Returns whatever row the data layer hands back for the edit, or null after the error has
        /// been logged.
        /// </summary>
        public static tblSchemaMessage UpdateMessage(int pkId, String message, String userId)
        {
            try
            {
                return SchemaMessageDB.UpdateSchemaMessage(pkId, message, userId);
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), typeof(SchemaMessageManager).FullName, "UpdateMessage", e, pkId, message, userId);
                return null;
            }
        }

        /// <summary>
        /// Which related messages change is decided by the data layer from pkId alone; null means
        /// the call threw.
        /// </summary>
        public static List<tblSchemaMessage> UpdateAllMessages(int pkId, String message, String userId)
        {
            try
            {
                return SchemaMessageDB.UpdateAllSchemaMessage(pkId, message, userId);
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), typeof(SchemaMessageManager).FullName, "UpdateAllMessages", e, pkId, message, userId);
                return null;
            }
        }

        public static List<tblSchemaMessage> UpdateAllMessagesFromDateForward(int pkId, String message, String userId, DateTime date)
        {
            try
            {
                return SchemaMessageDB.UpdateAllSchemaMessageFromDateForward(pkId, message, userId, date);
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), typeof(SchemaMessageManager).FullName, "UpdateAllMessagesFromDateForward", e, pkId, message, userId, date);
                return null;
            }
        }

        /// <summary>
        /// A false result covers both a data-layer false and a caught exception, so callers cannot
        /// tell the two apart.
        /// </summary>
        public static bool DeleteMessage(int pkId)
        {
            try
            {
                return SchemaMessageDB.DeleteMessage(pkId);
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), typeof(SchemaMessageManager).FullName, "DeleteMessage", e, pkId);
                return false;
            }
        }

        public static bool DeleteAllMessages(int pkId)
        {
            try
            {
                return SchemaMessageDB.DeleteAllMessages(pkId);
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), typeof(SchemaMessageManager).FullName, "DeleteAllMessages", e, pkId);
                return false;
            }
        }

        /// <summary>
        /// The date is passed on unchanged; how it bounds the deletion is left to the data layer.
        /// </summary>
        public static bool DeleteAllMessagesFromDateForward(int pkId, DateTime date)
        {
            try
            {
                return SchemaMessageDB.DeleteAllMessagesFromDateForward(pkId, date);
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), typeof(SchemaMessageManager).FullName, "DeleteAllMessagesFromDateForward", e, pkId, date);
                return false;
            }
        }


    }
}
