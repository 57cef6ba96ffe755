/*
 * Static create, read, update and delete operations on tblSchemaMessage rows, each running on its
 * own context, with errors logged through DBErrorLog.Log and reported as null or false. Messages
 * form series: a root row has no originalPkId, and each copy stores the root's pkId in
 * originalPkId. CorrectPkId maps any member to its root id. After RetriveSchemaMessage, the
 * methods named All use that root id to update or delete the whole series, or only the members
 * dated on or after a given date. The lookup and the change run on separate contexts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixnerix.Common;

namespace Ixnerix.DataAccessLayer
{
      public class SchemaMessageDB
    {
          /// <summary>
         /// Creates a new schemaMessage
         /// </summary>
         /// <param name="newSchemaMessage">the schemaMessage</param>
         /// <returns>the schemaMessage that is saved in the database</returns>
         public static tblSchemaMessage CreateSchemaMessage(tblSchemaMessage newSchemaMessage)
         {
             try
             {
                 using (var _dbContext = IxnerixEntitiesFactory.CreateIxnerixEntities())
                 {
                     _dbContext.AddTotblSchemaMessage(newSchemaMessage);
                     _dbContext.SaveChanges();
                 }
 
                 // The same instance passed in is returned after the save; null means the add or
                 // save threw.
                 return newSchemaMessage;
             }
             catch (Exception e)
             {
                 DBErrorLog.Log(Util.RetriveCurrentWebUser(), "CreateSchemaMessage", e, new object[] {  newSchemaMessage });
                 return null;
             }
         }
          
         /// <summary>
         /// Changes one message's text and marks it changed by userId at the current time. The row
         /// is loaded and tracked by the context, so SaveChanges writes just these edits. A pkId
         /// with no row leaves item null, the assignment throws, and the method returns null.
         /// </summary>
         public static tblSchemaMessage UpdateSchemaMessage(int pkId, string message, string userId)
          {
              try
              {
                 using (var _dbContext = IxnerixEntitiesFactory.CreateIxnerixEntities())
                  {
                      var item =
                          _dbContext.tblSchemaMessage.Where(tblSchemaMessage => tblSchemaMessage.pkId == pkId)
                              .FirstOrDefault();

                      _dbContext.tblSchemaMessage
                          .FirstOrDefault(e => e.pkId == pkId);

                      item.message = message;
                      item.isChange = true;
                      item.fkUserIdChanged = userId;
                      item.modifiedDate = DateTime.Now;

                      _dbContext.SaveChanges();

                      return item;
                  }
              }
              catch (Exception e)
              {
                  DBErrorLog.Log(Util.RetriveCurrentWebUser(), "UpdateSchemaMessage", e, new object[] { pkId, message, userId });
                  return null;
              }
          }
          
          
        /// <summary>
        /// Applies the same text and change marks to every message in the series that pkId belongs
        /// to. Example: pkId 42 with originalPkId 17 gives correctId 17, so rows with pkId 17 or
        /// originalPkId 17 are updated, 42 among them, and one SaveChanges writes them all. Returns
        /// the updated rows.
        /// </summary>
        public static List<tblSchemaMessage> UpdateAllSchemaMessage(int pkId, string message, string userId)
          {
              try
              {
                  var schemaMessage = RetriveSchemaMessage(pkId);
                  int correctId = CorrectPkId(schemaMessage);

                 using (var _dbContext = IxnerixEntitiesFactory.CreateIxnerixEntities())
                  {
                      var itemList =
                          _dbContext.tblSchemaMessage.Where(e => e.pkId == correctId || e.originalPkId == correctId).ToList();
                      
                      foreach (var item in itemList)
                      {
                          item.message = message;
                          item.isChange = true;
                          item.fkUserIdChanged = userId;
                          item.modifiedDate = DateTime.Now;
                      }
                      
                      _dbContext.SaveChanges();

                      return itemList;
                  }
              }
              catch (Exception e)
              {
                  DBErrorLog.Log(Util.RetriveCurrentWebUser(), "UpdateAllSchemaMessage", e, new object[] {pkId, message, userId  });
                  return null;
              }
          }   

        /// <summary>
        /// Same as UpdateAllSchemaMessage, but limited to series members whose date is on or after
        /// the given date; earlier occurrences keep their text.
        /// </summary>
        public static List<tblSchemaMessage> UpdateAllSchemaMessageFromDateForward(int pkId, string message, string userId, DateTime date)
          {
              try
              {
                  var schemaMessage = RetriveSchemaMessage(pkId);
                  int correctId = CorrectPkId(schemaMessage);

                 using (var _dbContext = IxnerixEntitiesFactory.CreateIxnerixEntities())
                  {
                      var itemList =
                          _dbContext.tblSchemaMessage.Where(e => (e.pkId == correctId || e.originalPkId == correctId) && e.date >= date).ToList();
                      
                      foreach (var item in itemList)
                      {
                          item.message = message;
                          item.isChange = true;
                          item.fkUserIdChanged = userId;
                          item.modifiedDate = DateTime.Now;
                      }
                      
                      _dbContext.SaveChanges();

                      return itemList;
                  }
              }
              catch (Exception e)
              {
                  DBErrorLog.Log(Util.RetriveCurrentWebUser(), "UpdateAllSchemaMessageFromDateForward", e, new object[] {pkId, message, userId, date  });
                  return null;
              }
          } 
          
         /// <summary>
         /// Gets all schemaMessages of a schema between two dates
         /// </summary>
         /// <param name="starDate">the first date</param>
         /// <param name="endDate">the last date</param>
         /// <param name="schemaId">the schema</param>
         /// <returns>a list of schemaMessages</returns>
         public static List<tblSchemaMessage> GetMessageFromDateAndSchema(DateTime starDate, DateTime endDate, string schemaId)
         {
             try
             {
                 using (var _dbContext = IxnerixEntitiesFactory.CreateIxnerixEntities())
                 {
                     // A blank schemaId returns an empty list rather than null, so a null from
                     // this method means an error occurred.
                     if (string.IsNullOrWhiteSpace(schemaId) || _dbContext.tblSchemaMessage == null)
                     {
                         return new List<tblSchemaMessage>();
                     }
                     // Both bounds are inclusive (>= starDate and <= endDate), and fkSchemaId must
                     // match exactly.
                     return ((from ixnerixEntity in _dbContext.tblSchemaMessage
                              where ixnerixEntity.date >= starDate && ixnerixEntity.date <= endDate && ixnerixEntity.fkSchemaId == schemaId
                              select ixnerixEntity) as System.Data.Objects.ObjectQuery<tblSchemaMessage>).ToList();
                 }
             }
             catch (Exception e)
             {
                 DBErrorLog.Log(Util.RetriveCurrentWebUser(), "GetMessageFromDateAndSchema", e, new object[] { starDate, endDate, schemaId });
                 return null;
             }
         }

       
         
         /// <summary>
         /// Returns the message with this pkId, or null when there is none or the read fails;
         /// callers below cannot tell the two cases apart.
         /// </summary>
         public static tblSchemaMessage RetriveSchemaMessage(int pkId)
         {
             try
             {
                 using (var _dbContext = IxnerixEntitiesFactory.CreateIxnerixEntities())
                 {
                     return
                         _dbContext.tblSchemaMessage.Where(tblSchemaMessage => tblSchemaMessage.pkId == pkId).
                             FirstOrDefault();
                 }
             }
             catch (Exception e)
             {
                 DBErrorLog.Log(Util.RetriveCurrentWebUser(), "RetriveSchemaMessage", e, new object[] { pkId});
                 return null;
             }
         }
         
         /// <summary>
         /// Returns the series root id: the message's own pkId when originalPkId is null, otherwise
         /// originalPkId. Example: a copy with pkId 42 and originalPkId 17 gives 17, and the root
         /// 17 also gives 17. A null message throws inside the try and gives -1.
         /// </summary>
         public static int CorrectPkId(tblSchemaMessage schemaMessage)
         {
             try
             {
                 int pkId = 0;
                 if (schemaMessage.originalPkId == null)
                 {
                     pkId = schemaMessage.pkId;
                 }
                 else
                 {
                     pkId = (int)schemaMessage.originalPkId;
                 }
                 return pkId;
             }
             catch (Exception e)
             {
                 DBErrorLog.Log(Util.RetriveCurrentWebUser(), "CorrectPkId", e, new object[] { schemaMessage });
                 return -1;
             }
         }

         /// <summary>
         /// Deletes a message in the database
         /// </summary>
         /// <param name="pkId">the primary key</param>
         /// <returns>true if the delete is successful</returns>
         public static bool DeleteMessage(int pkId)
         {
             try
             {
                 using (var _dbContext = IxnerixEntitiesFactory.CreateIxnerixEntities())
                 {
                     // Only this row is deleted, not the rest of its series. A missing row passes
                     // null to DeleteObject, which throws and makes the result false.
                     var tmp =
                         _dbContext.tblSchemaMessage.FirstOrDefault(e => e.pkId == pkId);

                     _dbContext.DeleteObject(tmp);
                     _dbContext.SaveChanges();
                 }
                 return true;
             }
             catch (Exception e)
             {
                 DBErrorLog.Log(Util.RetriveCurrentWebUser(), "DeleteMessage", e, new object[] { pkId });
                 return false;
             }
         }

         /// <summary>
         /// Deletes every message in the series that pkId belongs to, root and copies alike,
         /// finding them as UpdateAllSchemaMessage does, and removes them all with one SaveChanges.
         /// Returns true even when nothing matched.
         /// </summary>
         public static bool DeleteAllMessages(int pkId)
         {
             try
             {
                 var schemaMessage = RetriveSchemaMessage(pkId);
                 int correctId = CorrectPkId(schemaMessage);
                 using (var _dbContext = IxnerixEntitiesFactory.CreateIxnerixEntities())
                 {
                     var itemList = _dbContext.tblSchemaMessage.Where(e => e.pkId == correctId || e.originalPkId == correctId).ToList();
                     foreach (var item in itemList)
                     {
                        _dbContext.DeleteObject(item); 
                     }
                     _dbContext.SaveChanges();
                 }
                 return true;
             }
             catch (Exception e)
             {
                 DBErrorLog.Log(Util.RetriveCurrentWebUser(), "DeleteAllMessages", e, new object[] { pkId });
                 return false;
             }
         }

         /// <summary>
         /// Deletes only the series members dated on or after the given date and leaves earlier
         /// ones in place. For a series with occurrences on several days, a date in the middle
         /// removes just the later part.
         /// </summary>
         public static bool DeleteAllMessagesFromDateForward(int pkId, DateTime date)
         {
             try
             {
                 var schemaMessage = RetriveSchemaMessage(pkId);
                 int correctId = CorrectPkId(schemaMessage);
                 using (var _dbContext = IxnerixEntitiesFactory.CreateIxnerixEntities())
                 {
                     var itemList = _dbContext.tblSchemaMessage.Where(e => (e.pkId == correctId || e.originalPkId == correctId) && e.date >= date).ToList();
                     foreach (var item in itemList)
                     {
                        _dbContext.DeleteObject(item); 
                     }
                     _dbContext.SaveChanges();
                 }
                 return true;
             }
             catch (Exception e)
             {
                 DBErrorLog.Log(Util.RetriveCurrentWebUser(), "DeleteAllMessagesFromDateForward", e, new object[] { pkId, date });
                 return false;
             }
         }
    }
}
