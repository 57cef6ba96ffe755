/*
 * Reads and writes bookable objects and event bookings through Entity Framework, and each public
 * method opens its own short-lived IxnerixEntities context from IxnerixEntitiesFactory, disposing
 * it before returning. Nothing is shared between calls beyond the single instance that callers
 * reach through Instance. Every method catches exceptions, passes its name and arguments to
 * DBErrorLog.Log, and reports failure as false or null instead of throwing, so callers must check
 * results. Foreign keys are set through reference EntityKeys, which link rows by id without
 * loading the related entities. Some methods first read the stored row through RetriveObject or
 * EventDB and then attach and change it in their own context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using Ixnerix.Common;
using System.Data.Objects.DataClasses;
using System.Data;

namespace Ixnerix.DataAccessLayer
{
    public class ObjectManger
    {
        #region Constructor and singleton setup

        /// <summary>
        /// Created eagerly when the type is initialized; with the private constructor below this is
        /// the only instance, and it holds no state.
        /// </summary>
        private static ObjectManger _instance = new ObjectManger();

        public static ObjectManger Instance
        {
            get { return _instance; }
        }

        private ObjectManger() { }

        #endregion

          /// <summary>
          /// Builds a placeholder user named "__BookableItemUser" with fresh GUID strings in two of
          /// its fields and a fixed start date, active for fifty years from now with UserLevel -1.
          /// It links the user to the employee group by key, attaches one tblUsersExtended row, and
          /// returns the result of handing the whole graph to UserManager.CreateUserExtForStartUp.
          /// Nothing is saved directly here, and this method has no catch of its own.
          /// </summary>
          public bool CreateBookableItemUser(string empgrpId, string companyId, string createdById)
          {
              var user = tblUsers.CreatetblUsers(Guid.NewGuid().ToString(), "__BookableItemUser", Guid.NewGuid().ToString(), new DateTime(2001, 1, 1), 0, (decimal)480, false);
              user.ActiveToDate = DateTime.Now.AddYears(50);
              user.UserLevel = -1;
              // Only the key is set, so the group is referenced by empgrpId without being loaded.
              user.tblEmployeeGroupReference.EntityKey = new EntityKey("IxnerixEntities.tblEmployeeGroup", "pkId", empgrpId);

               tblUsersExtended userext = tblUsersExtended.CreatetblUsersExtended(System.Guid.NewGuid().ToString(), decimal.Zero, 0, DateTime.Now.Date);

               // Adding the row to the navigation collection makes it part of the same graph, so
               // it goes into CreateUserExtForStartUp together with the user.
               user.tblUsersExtended.Add(userext);

               return UserManager.Instance.CreateUserExtForStartUp(user, companyId, createdById);
          }

        /// <summary>
        /// Looks up an object whose objectName or cellPhone equals the given string; the query has
        /// no ordering, so which row comes back when several match is not defined. Returns null
        /// when nothing matches or the query fails.
        /// </summary>
        public tblObject RetriveObjectFromObjectnameOrTele(string objectObjectnameOrTele)
        {
            tblObject temp = null;

            try
            {
                using (IxnerixEntities entity = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {

                    // Take(1) limits the query to one row; the query runs only when FirstOrDefault
                    // executes it inside the using block, before the context is disposed.
                    var existing = entity.tblObject.Where(o => o.objectName == objectObjectnameOrTele || o.cellPhone == objectObjectnameOrTele).Take(1);

                    if (existing != null)
                    {
                        temp = existing.FirstOrDefault();
                    }

                }

                return temp;
            }
            catch (Exception ex)
            {
                temp = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, MethodBase.GetCurrentMethod().Name, ex, new object[] { temp, objectObjectnameOrTele });
                return temp;
            }
        }


        /// <summary>
        /// Loads one object by pkId with its group and type eagerly included, because the context
        /// is disposed on return and those navigation properties could not be loaded afterwards.
        /// Returns null for an unknown id or on failure.
        /// </summary>
        public tblObject RetriveObject(string id)
        {
            tblObject temp = null;
            try
            {
                using (IxnerixEntities entity = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    var item = entity.tblObject.Include("tblObjectGroup").Include("tblObjectType").Where(u => u.pkId == id).FirstOrDefault();
                    return item;

                }
            }
            catch (Exception ex)
            {
                temp = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, MethodBase.GetCurrentMethod().Name, ex, new object[] { temp, id });
                return temp;
            }
        }


        /// <summary>
        /// Writes the scalar values of a detached tblObject back to its row without loading it: a
        /// key-only stub is attached, ApplyCurrentValues copies obj's values onto it and marks the
        /// differing ones modified, and SaveChanges issues the update. ApplyCurrentValues copies
        /// scalar values only, so the object group is changed separately through the procedure call
        /// on a second context. companyId and modifiedBy are only passed to the error log.
        /// </summary>
        public bool UpdateObject(tblObject obj, string companyId, string modifiedBy)
        {
            bool success = true;
            try
            {
                using (IxnerixEntities entity = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    if (obj.EntityKey == null)
                        obj.EntityKey = new EntityKey("IxnerixEntities.tblObject", "pkId", obj.pkId);

                    // When no company is linked, the current web user's company is used; with no
                    // web user the reference stays unset.
                    if (obj.tblCompanyReference.EntityKey == null && Util.RetriveCurrentWebUser() != null)
                        obj.tblCompanyReference.EntityKey = new EntityKey("IxnerixEntities.tblCompany", "pkId", Util.RetriveCurrentWebUser().CompanyId);

                    var objOld = RetriveObject(obj.pkId);
                    // The group change runs on its own context and executes at the procedure call,
                    // before the main SaveChanges, so it is not rolled back if that save later
                    // fails.
                    using (IxnerixEntities db2 = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        if (!String.IsNullOrEmpty(obj.FkObjectGroup))
                            db2.pObjectUpdateFKObjectGroup(obj.pkId, obj.FkObjectGroup);
                    }
                    
                    // The stub holds only pkId and the key; ApplyCurrentValues needs an attached
                    // entity with the same key to copy onto.
                    tblObject att = new tblObject
                    {
                        pkId = obj.pkId,
                        EntityKey = obj.EntityKey,
                    };

                    entity.Attach(att);
                    entity.ApplyCurrentValues(obj.EntityKey.EntitySetName, obj);
                    entity.SaveChanges();

                }
            }
            catch (Exception ex)
            {
                success = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, MethodBase.GetCurrentMethod().Name, ex, new object[] { obj, companyId, modifiedBy });
            }
            return success;
        }


        /// <summary>
        /// Inserts a copy of obj under a new GUID key, with only the listed scalar fields copied.
        /// The company comes from companyId, and the type and group come from the ids on obj's
        /// loaded navigation properties, so obj.tblObjectType and obj.tblObjectGroup must be set.
        /// pkId holds the new GUID once it is generated, even if the save then fails, so only a
        /// true result means the row exists.
        /// </summary>
        public bool CreateObject(tblObject obj, string companyId, string modifiedBy, out string pkId)
        {
            bool success = true;


            pkId = "";
            try
            {
                using (IxnerixEntities entity = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    pkId = Guid.NewGuid().ToString();

                    tblObject newobj = new tblObject() { pkId = pkId };
                    newobj.active = obj.active;
                    newobj.cellPhone = obj.cellPhone;
                    newobj.comment = obj.comment;
                    newobj.description = obj.description;
                    newobj.extraInformation = obj.extraInformation;
                    newobj.identificationValue = obj.identificationValue;
                    newobj.identificationNumber = obj.identificationNumber;
                    newobj.objectName = obj.objectName;
                    
                    newobj.tblCompanyReference.EntityKey = new EntityKey("IxnerixEntities.tblCompany", "pkId", companyId);
                    // A null tblObjectType or tblObjectGroup throws here, which lands in the catch
                    // and returns false.
                    newobj.tblObjectTypeReference.EntityKey = new EntityKey("IxnerixEntities.tblObjectType", "pkId", obj.tblObjectType.pkId);
                    newobj.tblObjectGroupReference.EntityKey = new EntityKey("IxnerixEntities.tblObjectGroup", "pkId", obj.tblObjectGroup.pkId);
                    entity.AddTotblObject(newobj);
                    entity.SaveChanges();

                }
            }
            catch (Exception ex)
            {
                success = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, MethodBase.GetCurrentMethod().Name, ex, new object[] { obj, companyId, modifiedBy });
            }
            return success;
        }


        /// <summary>
        /// Overload that wraps the id in a key-only tblObject and delegates to the overload below.
        /// </summary>
        public bool DeleteObject(string objectId, string companyId)
        {
            return DeleteObject(new tblObject() { pkId = objectId }, companyId);
        }

        /// <summary>
        /// Deletes an object row by attaching a stub and marking it deleted. The stored row is read
        /// first through RetriveObject, on its own context, to fill the group and type references
        /// with their saved ids, so the attached stub carries the same relationships as the row. An
        /// unknown id leaves alreadySaved null, which throws and returns false.
        /// </summary>
        public bool DeleteObject(tblObject obj, string companyId)
        {
            bool success = true;

            try
            {
                using (IxnerixEntities entity = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    var alreadySaved = RetriveObject(obj.pkId);

                    obj.EntityKey = new EntityKey("IxnerixEntities.tblObject", "pkId", obj.pkId);
                    obj.tblCompanyReference.EntityKey = new EntityKey("IxnerixEntities.tblCompany", "pkId", companyId);
                    obj.tblObjectGroupReference.EntityKey = new EntityKey("IxnerixEntities.tblObjectGroup", "pkId", alreadySaved.tblObjectGroup.pkId);
                    obj.tblObjectTypeReference.EntityKey = new EntityKey("IxnerixEntities.tblObjectType", "pkId", alreadySaved.tblObjectType.pkId);
                    // Attach the entity.
                    entity.Attach(obj);
                   
                    // Delete it from the database.
                    entity.DeleteObject(obj);

                    // Save.
                   
                    entity.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                success = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, MethodBase.GetCurrentMethod().Name, ex, new object[] { obj, companyId });
            }

            return success;
        }

      

      /// <summary>
      /// Creates one tblEventUserMapping per user, linking the user, the event and, when a web user
      /// is signed in, who added it. All mappings are saved with a single SaveChanges, so either
      /// every row is written or none is. An empty list saves nothing and returns true, and a user
      /// listed twice gets two mappings, each with its own GUID.
      /// </summary>
      public bool BookUserListToEvent(List<tblUsers> userlist, tblEvent evt)
      {
          bool success = true;

          try
          {
              // Read once before the loop, so every mapping gets the same added-by user.
              var currentWebUser = Util.RetriveCurrentWebUser();
              using (IxnerixEntities entity = IxnerixEntitiesFactory.CreateIxnerixEntities())
              {
                  foreach (var user in userlist)
                  {

                      tblEventUserMapping taoms = new tblEventUserMapping
                      {
                          pkId = Guid.NewGuid().ToString(),
                          // Add time
                  dateTimeAdded = DateTime.Now,
              };

              taoms.tblUsersReference.EntityKey = new EntityKey("IxnerixEntities.tblUsers", "pkId", user.pkId);
              taoms.tblEventReference.EntityKey = new EntityKey("IxnerixEntities.tblEvent", "pkId", evt.pkId);
              if (currentWebUser != null)
              {
                  taoms.tblUsersAddedByReference.EntityKey = new EntityKey("IxnerixEntities.tblUsers", "pkId", currentWebUser.pkId);
              }

              entity.AddTotblEventUserMapping(taoms);
                  }
              entity.SaveChanges();
              }
          }
          catch (Exception ex)
          {
              success = false;
              DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, MethodBase.GetCurrentMethod().Name, ex, new object[] { userlist, evt });
          }
          return success;
      }

      /// <summary>
      /// Single-user form of BookUserListToEvent: writes one mapping for userId and evt with the
      /// current time and, if known, the adding web user. Nothing here checks whether the user is
      /// already booked.
      /// </summary>
      public bool BookUserToEvent(tblEvent evt, string userId)
      {
          bool success = true;

          try
          {
              using (IxnerixEntities entity = IxnerixEntitiesFactory.CreateIxnerixEntities())
              {
                      var currentWebUser = Util.RetriveCurrentWebUser();
                      tblEventUserMapping taoms = new tblEventUserMapping
                      {
                          pkId = Guid.NewGuid().ToString(),
                          // Add time
                          dateTimeAdded = DateTime.Now,
                      };

                      taoms.tblUsersReference.EntityKey = new EntityKey("IxnerixEntities.tblUsers", "pkId", userId);
                      taoms.tblEventReference.EntityKey = new EntityKey("IxnerixEntities.tblEvent", "pkId", evt.pkId);
                      if (currentWebUser != null)
                      {
                          taoms.tblUsersAddedByReference.EntityKey = new EntityKey("IxnerixEntities.tblUsers", "pkId", currentWebUser.pkId);
                      }

                      entity.AddTotblEventUserMapping(taoms);
               entity.SaveChanges();
              }
          }
          catch (Exception ex)
          {
              success = false;
              DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, MethodBase.GetCurrentMethod().Name, ex, new object[] { evt, userId });
          }
          return success;
      }
      /// <summary>
      /// Returns the mapping rows of evt's event without related entities loaded; the filter on
      /// t.tblEvent.pkId is translated to SQL, so no navigation needs loading to run it. Returns
      /// null on failure.
      /// </summary>
      public List<tblEventUserMapping> RetrieveEventUsers(tblEvent evt)
      {
          List<tblEventUserMapping> result = null;

          try
          {
              using (IxnerixEntities entity = IxnerixEntitiesFactory.CreateIxnerixEntities())
              {
                  result = entity.tblEventUserMapping.Where(t => t.tblEvent.pkId == evt.pkId).ToList();
              }
          }
          catch (Exception ex)
          {
              result = null;
              DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, MethodBase.GetCurrentMethod().Name, ex, new object[] { result, evt.pkId });
          }
          return result;
      }

      /// <summary>
      /// Loads the event's mappings through EventDB, attaches each one whose user matches userId to
      /// this context, deletes it, and then saves once. Returns true only when at least one mapping
      /// was removed; with no match SaveChanges still runs and the result is false. The mappings
      /// must come back with tblUsers loaded, since o.tblUsers.pkId is read directly.
      /// </summary>
      public bool RemoveUserFromEvent(string userId, string eventId)
      {
          bool success = false;

          try
          {
              using (IxnerixEntities entity = IxnerixEntitiesFactory.CreateIxnerixEntities())
              {
                  var list = EventDB.Instance.RetriveEventWithEventUsersAndEventType(eventId).tblEventUserMapping.ToList();
                  if (list != null)
                  {
                      foreach (var o in list)
                      {
                          if (o.tblUsers.pkId == userId)
                          {
                              entity.Attach(o);
                              entity.DeleteObject(o);
                              success = true;
                          }
                      }
                      entity.SaveChanges();
                  }
              }
          }
          catch (Exception ex)
          {
              success = false;
              var webUser = Util.RetriveCurrentWebUser();
              // Logs the web user's company rather than userId, checking each step because either
              // may be null.
              DBErrorLog.Log(webUser, this.GetType().FullName, MethodBase.GetCurrentMethod().Name, ex, new object[] { eventId, webUser != null && webUser.tblCompany != null ? webUser.tblCompany.pkId : null });
          }

          return success;
      }

      /// <summary>
      /// Removes every mapping of evt, loaded through EventDB, by attaching each one to this
      /// context and deleting it in one save. The mappings are copied into a separate list first,
      /// because deleting an entity also removes it from the navigation collection being read. With
      /// no mappings nothing is saved and the result is still true.
      /// </summary>
      public bool DeleteAllUsersFromBookableItem(tblEvent evt, string companyId)
        {
            bool success = true;

            try
            {
                using (IxnerixEntities entity = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                
                    var evtWithMapping = EventDB.Instance.RetriveEventWithEventUsersAndEventType(evt.pkId);

                    List<tblEventUserMapping> maps = new List<tblEventUserMapping>();
                    maps.AddRange(evtWithMapping.tblEventUserMapping);
                    if (maps.Count != 0)
                    {
                        foreach (var o in maps)
                        {

                            entity.Attach(o);
                            entity.DeleteObject(o);
                        }
                        entity.SaveChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                success = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, MethodBase.GetCurrentMethod().Name, ex, new object[] { evt, companyId });
            }

            return success;
        }



     /// <summary>
     /// Lists a company's objects ordered by objectName, then identificationValue, including the
     /// group and the object's own tblObjectGroupUserAdmins navigation. That include path is the
     /// only difference from GetObjectListFromCompanyId. Returns null on failure and an empty list
     /// when the company has no objects.
     /// </summary>
     public List<tblObject> GetObjectAllListFromCompanyId(string companyId)
        {
            List<tblObject> temp = null;

            try
            {
                using (IxnerixEntities entity = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    

                        temp = entity.tblObject.Include("tblObjectGroup").Include("tblObjectGroupUserAdmins").Where(u => u.tblCompany.pkId == companyId).OrderBy(u => u.objectName).ThenBy(u=> u.identificationValue).ToList();
                     
                }

              
                return temp;

                
            }
            catch (Exception ex)
            {
                temp = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, MethodBase.GetCurrentMethod().Name, ex, new object[] { companyId });
                return temp;
            }
        }

        /// <summary>
        /// Same query as GetObjectAllListFromCompanyId, except that the admin list is included
        /// through the group ("tblObjectGroup.tblObjectGroupUserAdmins"), so it is reachable as
        /// obj.tblObjectGroup.tblObjectGroupUserAdmins after the context is gone.
        /// </summary>
        public List<tblObject> GetObjectListFromCompanyId(string companyId)
        {
            List<tblObject> temp = null;

            try
            {
                using (IxnerixEntities entity = IxnerixEntitiesFactory.CreateIxnerixEntities()) 
                {

                    temp = entity.tblObject.Include("tblObjectGroup").Include("tblObjectGroup.tblObjectGroupUserAdmins").Where(u => u.tblCompany.pkId == companyId).OrderBy(u => u.objectName).ThenBy(u=> u.identificationValue).ToList();

                }

                return temp;
            }
            catch (Exception ex)
            {
                temp = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, MethodBase.GetCurrentMethod().Name, ex, new object[] { companyId });
                return temp;
            }
        }


        /// <summary>
        /// Get objects from Schema repeater
        /// </summary>
     
        public List<string> GetObjectIdListFromSchemaRepeaterId(string schemaRepeaterId)
        {
            List<string> temp = null;

            try
            {
                using (IxnerixEntities entity = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                   // Despite the method name, the values are the pkIds of the users mapped to the
                   // repeater, in ascending UserOrder; the projection runs in SQL, so the Include
                   // does not change the result.
                   temp = entity.tblUserSchemaRepeaterMapping.Include("tblUsers").Where(r => r.tblSchemaRepeater.pkId == schemaRepeaterId).OrderBy(r => r.UserOrder).Select(r => r.tblUsers.pkId).ToList();
                }

                return temp;
            }
            catch (Exception ex)
            {
                temp = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, MethodBase.GetCurrentMethod().Name, ex, new object[] { schemaRepeaterId });
                return temp;
            }
        } 
    }
}
