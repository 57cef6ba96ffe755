/*
 * Reads and writes event type rows for a company through the entity context, with one shared
 * instance serving all callers. Every public method except AddNewDescriptionToEventType opens its
 * own short-lived context from the factory and disposes it before returning. On any exception
 * those methods log through DBErrorLog with the current web user and return null or false instead
 * of throwing. Creation and updates also add an event type history row through CreateHistory into
 * the same context, so the history row and the event type go out in one SaveChanges call. Updates
 * use two contexts: stored procedures first rewrite the foreign keys, then the scalar columns are
 * written from the caller's detached object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ixnerix.Common;

namespace Ixnerix.DataAccessLayer
{
    /// <summary>
    /// Holds no per-call state; each method builds what it needs from its arguments and a new
    /// context, so callers sharing the instance never share a context.
    /// </summary>
    public class EventTypeDB
    {
        private static EventTypeDB _instance = new EventTypeDB();

        private EventTypeDB()
        { }

        public static EventTypeDB Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Returns the event type whose pkId matches, or null both when no row matches and when the
        /// query fails, so callers cannot tell the two cases apart.
        /// </summary>
        public tblEventType GetEventTypeFromId(string pkId)
        {
            tblEventType result = null;

            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    result = (from r in ent.tblEventType where r.pkId == pkId select r).FirstOrDefault();
                }
            }
            catch (Exception e)
            {
                result = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "GetEventTypeFromId", e, pkId);
            }

            return result;
        }

        /// <summary>
        /// Returns the company's non-custom event types, leaving out the one whose name equals the
        /// empty-event-type constant; an empty list means none matched, while null means the query
        /// failed.
        /// </summary>
        public List<tblEventType> GetEventTypeTemplateFromCompanyId(string companyId)
        {
            List<tblEventType> result = null;

            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The class and class-type navigations are loaded eagerly so they stay
                    // readable after the context is disposed at the end of the using block.
                    result =
                        (from r in ent.tblEventType.Include("tblEventClass").Include("tblEventClass.tblEventClassType")
                         where r.tblCompany.pkId == companyId && r.IsCustom == false && r.Name != Common.Constants.EMPTY_EVENTTYPE_NAME
                         select r).ToList();
                }
            }
            catch (Exception e)
            {
                result = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "GetEventTypeTemplateFromCompanyId",
                               e, companyId);
            }

            return result;
        }

        /// <summary>
        /// Returns the first event type of the company with TimeUnit 1440 and classification key 4,
        /// or null when none matches or the query fails; with several matches no ordering decides
        /// which one comes back.
        /// </summary>
        public tblEventType GetDayOffEventType(string companyId)
        {
            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    return
                        (from r in ent.tblEventType.Include("tblEventTypeClassification")
                         where
                             r.tblCompany.pkId == companyId && r.TimeUnit == 1440 &&
                             r.tblEventTypeClassification.pkId == 4
                         select r).FirstOrDefault();
                }
            }
            catch (Exception e)
            {
                // Unlike the other methods, this log call passes neither the method name nor the
                // company id.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, e);
                return null;
            }
        }

        /// <summary>
        /// Deletes without loading: the caller's object gets its entity key and company reference
        /// key, is attached to a fresh context, marked deleted and saved. The passed object is
        /// changed in place, since both keys are overwritten. Returns false after logging if the
        /// attach or the save throws.
        /// </summary>
        public bool DeleteEventType(tblEventType eventTypeToDelete, string companyId)
        {
            bool result = true;

            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    eventTypeToDelete.EntityKey = new EntityKey("IxnerixEntities.tblEventType", "pkId",
                                                              eventTypeToDelete.pkId);
                    eventTypeToDelete.tblCompanyReference.EntityKey = new EntityKey("IxnerixEntities.tblCompany", "pkId",
                                                                                   companyId);
                    ent.Attach(eventTypeToDelete);
                    // DeleteObject only marks the attached entity; the DELETE is sent by
                    // SaveChanges on the next line.
                    ent.DeleteObject(eventTypeToDelete);
                    ent.SaveChanges();
                }
            }
            catch (Exception e)
            {
                result = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "DeleteEventType", e, eventTypeToDelete, companyId);
            }

            return result;
        }

        /// <summary>
        /// Loads the row, sets IsCustom and saves; a pkId with no row is not an error, so the
        /// method returns true without changing anything. modifiedBy only appears in the error log.
        /// </summary>
        public bool SetEventTypeIsCustom(string pkId, bool isCustom, string modifiedBy)
        {
            bool result = true;

            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    tblEventType eType =
                        (from eventType in ent.tblEventType where eventType.pkId == pkId select eventType).FirstOrDefault();

                    if (eType != null)
                    {
                        eType.IsCustom = isCustom;
                        ent.SaveChanges();
                    }
                }
            }
            catch (Exception e)
            {
                result = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "SetEventTypeIsCustom", e, pkId, isCustom, modifiedBy);
            }

            return result;
        }

        /// <summary>
        /// Same load-change-save pattern as SetEventTypeIsCustom, applied to isActive, with the
        /// same true result when no row matches.
        /// </summary>
        public bool SetEventTypeActiveStatus(string pkId, bool isActive, string modifiedBy)
        {
            bool result = true;

            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    tblEventType eType =
                        (from eventType in ent.tblEventType where eventType.pkId == pkId select eventType).FirstOrDefault();

                    if (eType != null)
                    {
                        eType.isActive = isActive;
                        ent.SaveChanges();
                    }
                }
            }
            catch (Exception e)
            {
                result = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "SetEventTypeActiveStatus", e, pkId, isActive, modifiedBy);
            }

            return result;
        }


        /// <summary>
        /// Writes the caller's detached event type in two phases, each in its own context: stored
        /// procedures first set the customer, project, activity and schema keys, then every scalar
        /// column is copied from eventTypeToUpdate and saved together with a history row. The
        /// procedures have already run when the second phase starts, so a failure there returns
        /// false after they were executed.
        /// </summary>
        public bool UpdateEventType(tblEventType eventTypeToUpdate, string modifiedBy)
        {
            bool result = true;

            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // DBNull.Value.ToString() is an empty string, so a missing customer, project
                    // or activity reaches the procedure as empty text rather than as a key.
                    string foreignKeyCustomerId = DBNull.Value.ToString();
                    string foreignKeyProjectId = DBNull.Value.ToString();
                    string foreignKeyProjectActivityId = DBNull.Value.ToString();
                    string schemaId = DBNull.Value.ToString();

                    if (eventTypeToUpdate.tblCustomer != null)
                    {
                         foreignKeyCustomerId = eventTypeToUpdate.tblCustomer.pkId;
                    }

                    if (eventTypeToUpdate.tblProject != null)
                    {
                        foreignKeyProjectId = eventTypeToUpdate.tblProject.pkId;
                    }

                    if (eventTypeToUpdate.tblProjectActivity != null)
                    {
                        foreignKeyProjectActivityId = eventTypeToUpdate.tblProjectActivity.pkId;
                    }

                    // All three keys go to the procedure in one call, even when every navigation
                    // is null and three empty strings are passed.
                    ent.pAccountableEventTypeFKIds(eventTypeToUpdate.pkId, foreignKeyCustomerId, foreignKeyProjectId, foreignKeyProjectActivityId);

                    // Schema has three cases: a real key is passed through; the key "-1" calls the
                    // procedure with the still-empty schemaId; a null tblSchema makes no schema
                    // call at all.
                    if (eventTypeToUpdate.tblSchema != null && eventTypeToUpdate.tblSchema.pkId != "-1")
                    {
                        schemaId = eventTypeToUpdate.tblSchema.pkId;
                        ent.pEventTypeUpdateSchemaFKIds(eventTypeToUpdate.pkId, schemaId);
                    }

                    if (eventTypeToUpdate.tblSchema != null && eventTypeToUpdate.tblSchema.pkId == "-1")
                    {
                        ent.pEventTypeUpdateSchemaFKIds(eventTypeToUpdate.pkId, schemaId);
                    }
                }


                // The second context starts with an empty state manager, so nothing from the
                // procedure calls is tracked when the stub is attached.
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // An object that already carries a key keeps it; one built without a key gets
                    // it from pkId so it can be attached.
                    if (eventTypeToUpdate.EntityKey == null)
                    {
                        eventTypeToUpdate.EntityKey = new EntityKey("IxnerixEntities.tblEventType", "pkId",
                                                                    eventTypeToUpdate.pkId);
                    }

                    // Only a stub carrying the key is attached; ApplyCurrentValues then copies the
                    // scalar values of eventTypeToUpdate onto that tracked stub, matching by the
                    // same key.
                    tblEventType skeleton = new tblEventType { pkId = eventTypeToUpdate.pkId, EntityKey = eventTypeToUpdate.EntityKey };
                    skeleton.ModifyDate = DateTime.Now;
                    skeleton.IsCustom = eventTypeToUpdate.IsCustom;
                    skeleton.CreateDate = eventTypeToUpdate.CreateDate;

                    ent.Attach(skeleton);
                    ent.ApplyCurrentValues(eventTypeToUpdate.EntityKey.EntitySetName, eventTypeToUpdate);
                    // Forcing the Modified state marks every property as changed, so SaveChanges
                    // writes all scalar columns, not just those that differ from the stub.
                    ent.ObjectStateManager.ChangeObjectState(skeleton, EntityState.Modified);
                    // For an update the history row references the event type by key; the boolean
                    // result is ignored, so if the history step fails the update is still saved,
                    // without a history row.
                    CreateHistory(ent, false, eventTypeToUpdate, modifiedBy, eventTypeToUpdate.FkCompanyId);
                    ent.SaveChanges();
                }
            }
            catch (Exception e)
            {
                result = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "UpdateEventType", e, eventTypeToUpdate, modifiedBy);
            }

            return result;
        }

        /// <summary>
        /// Builds a new entity from selected fields of newEventType instead of adding the caller's
        /// object, which therefore stays detached. The generated id is written to pkId as soon as
        /// the context exists, so after a failure the caller may hold an id that was never saved.
        /// </summary>
        public bool CreateEventType(tblEventType newEventType, string companyId, string modifiedBy, ref string pkId)
        {
            bool result = true;

            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    tblEventType eventTypeToCreate = new tblEventType();
                    pkId = Guid.NewGuid().ToString();

                    eventTypeToCreate.pkId = pkId;
                    eventTypeToCreate.Alias = newEventType.Alias;
                    eventTypeToCreate.BreakInMinutes = newEventType.BreakInMinutes;
                    eventTypeToCreate.Color = newEventType.Color;
                    eventTypeToCreate.Name = newEventType.Name;
                    eventTypeToCreate.tblCompanyReference.EntityKey = new EntityKey("IxnerixEntities.tblCompany", "pkId",
                                                                                   companyId);
                    eventTypeToCreate.TimeEnd = newEventType.TimeEnd;
                    eventTypeToCreate.TimeStart = newEventType.TimeStart;
                    eventTypeToCreate.TimeUnit = newEventType.TimeUnit;
                    eventTypeToCreate.IsCustom = newEventType.IsCustom;
                    eventTypeToCreate.BgImage = newEventType.BgImage;
                    eventTypeToCreate.isActive = newEventType.isActive;
                    eventTypeToCreate.BreakStartTime = newEventType.BreakStartTime;
                    // Both dates come from the clock, ignoring any dates on newEventType.
                    eventTypeToCreate.ModifyDate = DateTime.Now;
                    eventTypeToCreate.CreateDate = DateTime.Now;
                    eventTypeToCreate.userCount = newEventType.userCount;

                    // The customer key comes from the loaded customer if there is one, otherwise
                    // from the first key value on the customer reference; a null reference or key
                    // makes the null-conditional chain yield null, which IsNullOrWhiteSpace treats
                    // as no customer.
                    if (newEventType.tblCustomer != null)
                    {
                        eventTypeToCreate.tblCustomerReference.EntityKey = new EntityKey("IxnerixEntities.tblCustomer", "pkId",
                                                                                   newEventType.tblCustomer.pkId);
                    }
                    else if (!string.IsNullOrWhiteSpace(newEventType.tblCustomerReference?.EntityKey?.EntityKeyValues[0].Value.ToString()))
                    {
                        eventTypeToCreate.tblCustomerReference.EntityKey = new EntityKey("IxnerixEntities.tblCustomer", "pkId",
                                                                                   newEventType.tblCustomerReference.EntityKey.EntityKeyValues[0].Value.ToString());
                    }

                    // Project and activity are taken only from loaded navigations; a key set only
                    // on their references is not copied.
                    if (newEventType.tblProject != null)
                    {
                        eventTypeToCreate.tblProjectReference.EntityKey = new EntityKey("IxnerixEntities.tblProject", "pkId",
                                                                                   newEventType.tblProject.pkId);
                    }

                    if (newEventType.tblProjectActivity != null)
                    {
                        eventTypeToCreate.tblProjectActivityReference.EntityKey = new EntityKey("IxnerixEntities.tblProjectActivity", "pkId",
                                                                                   newEventType.tblProjectActivity.pkId);
                    }

                    // A schema key of "-1" leaves the new row without a schema, the same as a null
                    // tblSchema.
                    if (newEventType.tblSchema != null && newEventType.tblSchema.pkId != "-1")
                    {
                        eventTypeToCreate.tblSchemaReference.EntityKey = new EntityKey("IxnerixEntities.tblSchema", "pkId",
                                                                                   newEventType.tblSchema.pkId);
                    }

                    // Without a classification the reference key is set to 0 rather than left
                    // empty.
                    if (newEventType.tblEventTypeClassification != null)
                    {
                        eventTypeToCreate.tblEventTypeClassificationReference.EntityKey = new EntityKey("IxnerixEntities.tblEventTypeClassification", "pkId", newEventType.tblEventTypeClassification.pkId);
                    }
                    else
                    {
                        eventTypeToCreate.tblEventTypeClassificationReference.EntityKey = new EntityKey("IxnerixEntities.tblEventTypeClassification", "pkId", 0);
                    }
                    // The create-time history row holds the new object itself, and adding the
                    // history adds that connected event type with it; AddTotblEventType is called
                    // only when the history step failed, so the event type is added exactly once
                    // either way.
                    if (!CreateHistory(ent, true, eventTypeToCreate, modifiedBy, companyId))
                    {
                        ent.AddTotblEventType(eventTypeToCreate);
                    }
                    ent.SaveChanges();
                }
            }
            catch (Exception e)
            {
                result = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "CreateEventType", e, newEventType, companyId, modifiedBy, pkId);
            }

            return result;
        }

        /// <summary>
        /// Adds, but does not save, a history row whose user reference is keyed by modifiedBy and
        /// which copies TimeUnit, Alias, BreakInMinutes, Color, TimeEnd, TimeStart and Name; the
        /// caller's SaveChanges persists it. On a create the row points at the new object, on an
        /// update at the existing row by key. Returns false after logging any exception.
        /// </summary>
        private bool CreateHistory(IxnerixEntities ent, bool isCreate, tblEventType originalObject, string modifiedBy, string companyId)
        {
            try
            {
                tblEventTypeHistory hist = tblEventTypeHistory.CreatetblEventTypeHistory(0, companyId, originalObject.TimeUnit, DateTime.Now);

                hist.tblUsersReference.EntityKey = new EntityKey("IxnerixEntities.tblUsers", "pkId", modifiedBy);

                if (isCreate)
                {
                    hist.tblEventType = originalObject;
                }
                else
                {
                    hist.tblEventTypeReference.EntityKey = new EntityKey("IxnerixEntities.tblEventType", "pkId", originalObject.pkId);
                }

                hist.Alias = originalObject.Alias;
                hist.BreakInMinutes = originalObject.BreakInMinutes;
                hist.Color = originalObject.Color;
                hist.TimeEnd = originalObject.TimeEnd;
                hist.TimeStart = originalObject.TimeStart;
                hist.Name = originalObject.Name;

                ent.AddTotblEventTypeHistory(hist);
                return true;
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "CreateHistory", e, ent, isCreate, originalObject, modifiedBy, companyId);
                return false;
            }
        }

        /// <summary>
        /// Runs the stored procedure with no try/catch, so unlike the other methods any exception
        /// reaches the caller instead of being logged.
        /// </summary>
        public void AddNewDescriptionToEventType(string eventTypePkId, string description)
        {
            using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
            {
                ent.pAddNewDescriptionToEventType(eventTypePkId, description);
            }
        }
    }
}
