/*
 * Reads and writes attested time records for events, and writes a history row on every create and
 * update. The class is a singleton with no state of its own. Each public method opens its own
 * entity context through IxnerixEntitiesFactory, does its work and disposes it, so the entities it
 * returns are detached. Writes go through the private CreateHistory, which only queues a history
 * entity in the caller's context, so one SaveChanges stores the main row and its history row
 * together. Failures are logged through DBErrorLog and reported as null or false instead of being
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixnerix.Common;
using System.Data;
using System.Data.Objects.SqlClient;

namespace Ixnerix.DataAccessLayer
{
    public class AttestTimesDB
    {
        /// <summary>
        /// Created once when the type is first used; the private constructor makes Instance the
        /// only way to reach it.
        /// </summary>
        private static AttestTimesDB _instance = new AttestTimesDB();
        private AttestTimesDB()
        { }

        public static AttestTimesDB Instance
        {
            get
            {
                return AttestTimesDB._instance;
            }
        }

        /// <summary>
        /// Returns the first attested time whose related event has the given key, or null when none
        /// matches or the query fails; if several rows share an event, which one comes first is not
        /// fixed.
        /// </summary>
        public tblAttestedTimes GetAttestedTimesFromEventId(string eventId)
        {
            tblAttestedTimes returnValue = null;

            try
            {
                using (IxnerixEntities entities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The filter on the navigation property e.tblEvent.pkId is translated to SQL,
                    // so no event rows are loaded.
                    returnValue = entities.tblAttestedTimes.Where(e => e.tblEvent.pkId == eventId).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                returnValue = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetAttestedTimesFromEventId", ex, eventId);
            }

            return returnValue;
        }

        /// <summary>
        /// Returns every history row stored for the event, in no set order; an empty list means
        /// none exist and null means the query failed.
        /// </summary>
        public List<tblAttestedTimesHist> GetAttestedTimesHistoryFromEventId(string eventId)
        {
            List<tblAttestedTimesHist> returnValue = null;

            try
            {
                using (IxnerixEntities entities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // ToList runs the query inside the using block, while the context is still
                    // open.
                    returnValue = (from ath in entities.tblAttestedTimesHist where ath.fkEventId == eventId select ath).ToList();
                }
            }
            catch (Exception ex)
            {
                returnValue = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetAttestedTimesHistoryFromEventId", ex, eventId);
            }

            return returnValue;
        }

        /// <summary>
        /// Saves the values of a detached record back to its row and adds a history snapshot of
        /// those new values. Returns false on any failure; updateAtt.tblEvent must be set, because
        /// its key is read for the history row and a null there ends in the catch.
        /// </summary>
        public Boolean UpdateAttestedTimes(tblAttestedTimes updateAtt)
        {
            Boolean retVal = true;

            try
            {
                using (IxnerixEntities entities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Detached objects built by the caller may have no key; one is built from pkId
                    // so Attach can match the existing row.
                    if (updateAtt.EntityKey == null)
                    {
                        updateAtt.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblAttestedTimes", "pkId", updateAtt.pkId);
                    }

                    // A stub holding only the key is attached as unchanged, which gives the
                    // context a tracked entity to copy values onto.
                    entities.Attach(new tblAttestedTimes { pkId = updateAtt.pkId, EntityKey = updateAtt.EntityKey });
                    // Copies the scalar values of updateAtt onto the tracked stub, so SaveChanges
                    // writes them to the row with that key.
                    entities.ApplyPropertyChanges(updateAtt.EntityKey.EntitySetName, updateAtt);
                    CreateHistory(entities, false, updateAtt, updateAtt.tblEvent.pkId);
                    entities.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                retVal = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "UpdateRule", ex, updateAtt);
            }

            return retVal;
        }

        /// <summary>
        /// Inserts a copy of newAtt, not newAtt itself, linked to its event by key, together with a
        /// history row; newAtt.tblEvent must be set. Returns false on failure.
        /// </summary>
        public Boolean CreateAttestedTimes(tblAttestedTimes newAtt)
        {
            Boolean retVal = true;

            try
            {
                using (IxnerixEntities entities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The generated factory method takes the required columns; the optional ones
                    // are set just below.
                    tblAttestedTimes createAtt = tblAttestedTimes.CreatetblAttestedTimes(newAtt.pkId,
                                                                                         newAtt.attestedStartTime,
                                                                                         newAtt.attestedEndTime,
                                                                                         newAtt.originalSchemaStartTime,
                                                                                         newAtt.originalSchehmaEndTime,
                                                                                         newAtt.createdBy,
                                                                                         newAtt.createdDateTime,
                                                                                         newAtt.modifiedBy,
                                                                                         newAtt.modifiedDateTime,
                                                                                         newAtt.originalBreakInMinutes);
                    createAtt.attestedComment = newAtt.attestedComment;
                    createAtt.originalBreakStartTime = newAtt.originalBreakStartTime;
                    // Setting the reference key links the new row to the event without loading or
                    // attaching the event entity.
                    createAtt.tblEventReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblEvent", "pkId", newAtt.tblEvent.pkId);

                    // The history row is queued before the main insert, but the single SaveChanges
                    // below writes both.
                    CreateHistory(entities, true, createAtt, newAtt.tblEvent.pkId);

                    entities.AddTotblAttestedTimes(createAtt);
                    entities.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                retVal = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "CreateAttestedTimes", ex, newAtt);
            }

            return retVal;
        }

        //------------------------------- PRIVATE
        private Boolean CreateHistory(IxnerixEntities ent, Boolean isCreate, tblAttestedTimes origObj, string eventId)
        {
            // Queues, without saving, a history row that copies origObj under a new GUID key and
            // records eventId and origObj.pkId; isCreate is used only in the error log. Returns
            // false if building the row fails.
            try
            {
                tblAttestedTimesHist historyObj = tblAttestedTimesHist.CreatetblAttestedTimesHist(Guid.NewGuid().ToString(),
                                                                                                  origObj.attestedStartTime,
                                                                                                  origObj.attestedEndTime,
                                                                                                  origObj.originalSchemaStartTime,
                                                                                                  origObj.originalSchehmaEndTime,
                                                                                                  origObj.createdBy,
                                                                                                  origObj.createdDateTime,
                                                                                                  origObj.modifiedBy,
                                                                                                  origObj.modifiedDateTime,
                                                                                                  eventId,
                                                                                                  origObj.pkId,
                                                                                                  origObj.originalBreakInMinutes);
                historyObj.orignalBreakStartTime = origObj.originalBreakStartTime;
                historyObj.attestedComment = origObj.attestedComment;

                // Only adds the row to the context; the caller's SaveChanges stores it, and it is
                // lost if that save fails.
                ent.AddTotblAttestedTimesHist(historyObj);

                return true;
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "CreateHistory", ex, ent, isCreate, origObj);
                return false;
            }
        }
    }
    

    
}
