/*
 * Gives the rest of the program static read and write access to competences, to competences linked
 * to users and event types, and to several stored-procedure lookups about future events. Every
 * method opens its own entity context from IxnerixEntitiesFactory. It then runs either a LINQ
 * query against a table or a generated stored-procedure call, and disposes the context before
 * returning, so no tracked objects are shared between calls. Failures never propagate: each catch
 * block passes the current web user, the class and method name, the exception and the arguments to
 * DBErrorLog, and then list methods return null and write methods return false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Common;
using System.Data.EntityClient;
using System.Data.SqlClient;
using System.Data.Objects;
using Ixnerix.DataAccessLayer;

namespace Ixnerix.DataAccessLayer
{
    /// <summary>
    /// Holds no state and all members are static, so the methods can be called in any order.
    /// </summary>
    public class CompetenceDB
    {

        /// <summary>
        /// Returns every competence whose fkCompanyId equals companyId, or null when the query
        /// fails; callers must treat null as an error and an empty list as a company with no
        /// competences.
        /// </summary>
        public static List<tblCompetence> ListAllCompetence(string companyId)
        {
            try
            {
                using(var entities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // ToList runs the query while the context is still open; returning the bare
                    // IQueryable would defer execution until after the using block had disposed
                    // the context.
                    return entities.tblCompetence.Where(l => l.fkCompanyId == companyId).ToList();
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "CompetenceDB", "ListAllCompetence", e, new object[] { companyId });
            }
            return null;
        }

        /// <summary>
        /// Inserts comp as a new row and returns true once SaveChanges succeeds; every column
        /// value, including the key, is taken from comp as given, since nothing here assigns one.
        /// </summary>
        public static bool CreateCompetence(tblCompetence comp)
        {
            try
            {
                using(var entities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    entities.AddTotblCompetence(comp);
                    entities.SaveChanges();
                    return true;
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "CompetenceDB", "CreateCompetence", e, new object[] { comp.competenceName });
            }
            return false;
        }

        /// <summary>
        /// Deletes through the pDeleteCompetence stored procedure rather than through the context,
        /// so nothing is tracked and no SaveChanges call is needed; which related rows also go is
        /// decided in the database.
        /// </summary>
        public static bool DeleteCompetence(string competenceId)
        {
            try
            {
                using(var entities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    entities.pDeleteCompetence(competenceId);
                    return true;
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "CompetenceDB", "DeleteCompetence", e, new object[] { competenceId });
            }
            return false;
        }

        /// <summary>
        /// Overwrites an existing competence row with comp's values without reading it first;
        /// comp.EntityKey must already be set, because both the stub and ApplyCurrentValues take
        /// the key and entity set name from it.
        /// </summary>
        public static bool UpdateCompetence(tblCompetence comp)
        {
            try
            {
                using (var entities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Attaching a stub that holds only the key, then applying comp's values and
                    // marking the entity modified, marks every column as modified. This lets
                    // SaveChanges issue an UPDATE without first loading the row.
                    entities.Attach(new tblCompetence { pkId = comp.pkId, EntityKey = comp.EntityKey });
                    var attached = entities.ApplyCurrentValues(comp.EntityKey.EntitySetName, comp);
                    // ApplyCurrentValues returns the tracked stub, not comp, so the state change
                    // must target attached for SaveChanges to send an UPDATE.
                    entities.ObjectStateManager.ChangeObjectState(attached, EntityState.Modified);
                    entities.SaveChanges();
                    return true;
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "CompetenceDB", "UpdateCompetence", e, new object[] { comp.pkId});
            }
            return false;
        }

        /// <summary>
        /// All user ids go to pUpdateUserCompetence as one string, so their separator and how the
        /// existing assignments for competenceId change are defined by the procedure, not here.
        /// </summary>
        public static bool UpdateUserCompetence(string stringWithUserIds, int competenceId, string companyId,  string modifiedBy)
        {
            try
            {
                using (var entities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    entities.pUpdateUserCompetence(stringWithUserIds, competenceId, companyId, modifiedBy);
                    return true;
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "CompetenceDB", "UpdateUserCompetence", e, new object[] { stringWithUserIds, competenceId, companyId, modifiedBy });
            }
            return false;
        }

        /// <summary>
        /// Links the users in userIds to the competences in competencesId in one procedure call;
        /// both lists travel as single strings and modifiedBy is passed on unchanged.
        /// </summary>
        public static bool AddCompetencesToUsers(string userIds, string competencesId, string modifiedBy)
        {
            try
            {
                using (var entities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    entities.pAddCompetencesToUsers(userIds, competencesId, modifiedBy);
                    return true;
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "CompetenceDB", "AddCompetencesToUsers", e, new object[] { userIds, competencesId, modifiedBy });
            }
            return false;
        }

        /// <summary>
        /// Returns the user's competence rows as produced by pListUserCompetences; ToList
        /// materialises the procedure result before the context is disposed.
        /// </summary>
        public static List<tblUserCompetence> ListUserCompetence(string userId)
        {
            try
            {
                using (var entities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    return entities.pListUserCompetences(userId).ToList();
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "CompetenceDB", "ListUserCompetence", e, new object[] { userId });
            }
            return null;
        }

        
        /// <summary>
        /// Event-type counterpart of AddCompetencesToUsers: the competence ids reach
        /// pAddCompetencesToEventType as one string.
        /// </summary>
        public static bool AddCompetencesToEventType(string eventType, string competencesId, string modifiedBy)
        {
            try
            {
                using (var entities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    entities.pAddCompetencesToEventType(eventType, competencesId, modifiedBy);
                    return true;
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "CompetenceDB", "AddCompetencesToEventType", e, new object[] { eventType, competencesId, modifiedBy });
            }
            return false;
        }

        public static List<tblEventTypeCompetence> ListEventTypeCompetences(string eventTypeId)
        {
            try
            {
                using (var entities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    return entities.pListEventTypeCompetences(eventTypeId).ToList();
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "CompetenceDB", "ListEventCompetences", e, new object[] { eventTypeId });
            }
            return null;
        }
        
        /// <summary>
        /// Returns the events selected by pListFutureEventsWhereUserLacksCompetence for this user
        /// and competence string; null means the call failed, an empty list means none matched.
        /// </summary>
        public static List<tblEvent> ListFutureEventsWhereUserLacksCompetence(string userId, string competencesId)
        {
            try
            {
                using (var entities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    return entities.pListFutureEventsWhereUserLacksCompetence(userId, competencesId).ToList();
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "CompetenceDB", "ListFutureEventsWhereUserLacksCompetence", e, new object[] { userId });
            }
            return null;
        }

        /// <summary>
        /// Returns plain strings from the procedure, one per result row, rather than entities.
        /// </summary>
        public static List<string> ListUsersWithEventTypeOnFutureSchema(string eventTypeId)
        {
            try
            {
                using (var entities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    return entities.pListUsersWithEventTypeOnFutureSchema(eventTypeId).ToList();
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "CompetenceDB", "ListUsersWithEventTypeOnFutureSchema", e, new object[] { eventTypeId });
            }
            return null;
        }

        /// <summary>
        /// Returns the generated pListUsersWithFutureEventTypeCounter_Result rows, whose shape is
        /// defined by the procedure rather than by a table.
        /// </summary>
        public static List<pListUsersWithFutureEventTypeCounter_Result> ListUsersWithFutureEventTypeCounter(string eventTypeId)
        {
            try
            {
                using (var entities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    return entities.pListUsersWithFutureEventTypeCounter(eventTypeId).ToList();
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "CompetenceDB", "ListUsersWithFutureEventTypeCounter", e, new object[] { eventTypeId });
            }

            return null;
        }

    }
}
