#region

using System;
using System.Collections.Generic;
using System.Linq;

using Ixnerix.Common;
using Ixnerix.DataAccessLayer;

#endregion

namespace Ixnerix.BusinessLogic
{
    /// <summary>
    /// The CompetenceManager.cs class handels all logic that's needed to manage competences.
    /// </summary>
    public class CompetenceManager
    {
        /// <summary>
        /// List all cometences in one company.
        /// </summary>
        /// <param name="companyId">
        /// The company id.
        /// </param>
        /// <returns>
        /// List with all competence in one company.
        /// </returns>
        public static List<tblCompetence> ListAllCompetence(string companyId)
        {
            try
            {
                // The cache key holds the company id, so each company gets its own list;
                // DeleteCacheDependencies clears the same key.
                string key = "ListAllCompetenceByCompanyId_"
                             + companyId;
                var cacheList = CacheManager.RetriveCache(key) as List<tblCompetence>;

                // A miss loads from the database and caches the result, even when that result is
                // null.
                if (cacheList == null)
                {
                    var competences = CompetenceDB.ListAllCompetence(companyId);

                    Ixnerix.Common.CacheManager.CreateCache(key, competences);
                    return competences;
                }

                return cacheList;
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(
                    Util.RetriveCurrentWebUser(),
                    "CompetenceManager",
                    "ListAllCompetence",
                    ex,
                    companyId);
            }

            // Null, not an empty list, signals a failure; callers that chain LINQ on the result
            // throw on it.
            return null;
        }

        /// <summary>
        /// Creates a competence.
        /// </summary>
        /// <param name="name">
        /// The name of the competence.
        /// </param>
        /// <param name="description">
        /// The description.
        /// </param>
        /// <param name="userIdWithCompetence">
        /// The user which should be added the competence.
        /// </param>
        /// <param name="newID">
        /// The id of the new competence. Returned as a param.
        /// </param>
        /// <returns>
        /// True if it was successfull.
        /// </returns>
        public static bool CreateCompetence(string name, string description, string userIdWithCompetence, out int newID)
        {
            try
            {
                // The -1 id is replaced by the database on insert; pkId is read back only after
                // CreateCompetence succeeds.
                var competence = tblCompetence.CreatetblCompetence(
                    -1, 
                    name, 
                    Util.RetriveCurrentWebUser().CompanyId, 
                    true, 
                    DateTime.Now, 
                    ((tblUsers)Util.RetriveCurrentWebUser()).pkId, 
                    DateTime.Now, 
                    ((tblUsers)Util.RetriveCurrentWebUser()).pkId);

                competence.description = description;

                if (CompetenceDB.CreateCompetence(competence))
                {
                    // The user link is written after the competence exists, because it needs the
                    // new pkId. If this step fails the competence stays created, yet the method
                    // returns false and the cache is not cleared.
                    if (CompetenceDB.UpdateUserCompetence(
                        userIdWithCompetence, 
                        competence.pkId, 
                        Util.CompanyId(), 
                        ((tblUsers)Util.RetriveCurrentWebUser()).pkId))
                    {
                        newID = competence.pkId;
                        DeleteCacheDependencies();
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(
                    Util.RetriveCurrentWebUser(), 
                    "CompetenceManager", 
                    "CreateCompetence", 
                    ex, 
                    name, 
                    description);
            }

            // newID is -1 on every failure path, including when the competence row was already
            // created.
            newID = -1;
            return false;
        }

        /// <summary>
        /// Update's a competence.
        /// </summary>
        /// <param name="name">
        /// The name of the competence.
        /// </param>
        /// <param name="description">
        /// The description.
        /// </param>
        /// <param name="competenceId">
        /// The id of the competence to update.
        /// </param>
        /// <param name="userIdWithCompetence">
        /// The user id with the competence.
        /// </param>
        /// <returns>
        /// True if it was successfull.
        /// </returns>
        public static bool UpdateCompetence(string name, string description, string competenceId, string userIdWithCompetence)
        {
            try
            {
                // A non-numeric id throws FormatException, which is logged and turned into false.
                int id = int.Parse(competenceId);

                // The competence is looked up in the cached company list, so an id from another
                // company is not found. It is then null and fails on the next line, which is
                // caught and logged.
                tblCompetence cQuery =
                    ListAllCompetence(Util.RetriveCurrentWebUser().CompanyId).Where(l => l.pkId == id).FirstOrDefault();

                cQuery.competenceName = name;
                cQuery.description = description;
                cQuery.modifiedBy = ((tblUsers)Util.RetriveCurrentWebUser()).pkId;
                cQuery.modifiedDate = DateTime.Now;

                // The entity comes from the cache and is changed in place, so the cached object
                // shows the new values even if this update fails.
                if (CompetenceDB.UpdateCompetence(cQuery))
                {
                    if (CompetenceDB.UpdateUserCompetence(
                        userIdWithCompetence, 
                        int.Parse(competenceId), 
                        Util.CompanyId(), 
                        ((tblUsers)Util.RetriveCurrentWebUser()).pkId))
                    {
                        DeleteCacheDependencies();
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(
                    Util.RetriveCurrentWebUser(), 
                    "CompetenceManager", 
                    "UpdateCompetence", 
                    ex, 
                    name, 
                    description, 
                    competenceId);
            }

            return false;
        }

        /// <summary>
        /// Adds competences to a user.
        /// </summary>
        /// <param name="userIds">
        /// The user id's
        /// </param>
        /// <param name="competencesId">
        /// The competence id's
        /// </param>
        /// <returns>>
        /// True if it was successfull.
        /// </returns>
        public static bool AddCompetencesToUsers(string userIds, string competencesId)
        {
            try
            {
                if (CompetenceDB.AddCompetencesToUsers(userIds, competencesId, ((tblUsers)Util.RetriveCurrentWebUser()).pkId))
                {
                    DeleteCacheDependencies();
                    return true;
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(
                    Util.RetriveCurrentWebUser(), 
                    "CompetenceManager", 
                    "AddCompetencteToUsers", 
                    ex, 
                    userIds, 
                    competencesId);
            }

            return false;
        }

        /// <summary>
        /// Adds competences to a eventType.
        /// </summary>
        /// <param name="eventType">
        /// The event type id
        /// </param>
        /// <param name="competencesId">
        /// The competence id's
        /// </param>
        /// <returns>>
        /// True if it was successfull.
        /// </returns>
        public static bool AddCompetencesToEventType(string eventType, string competencesId)
        {
            try
            {
                if (CompetenceDB.AddCompetencesToEventType(eventType, competencesId, ((tblUsers)Util.RetriveCurrentWebUser()).pkId))
                {
                    DeleteCacheDependencies();
                    return true;
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(
                    Util.RetriveCurrentWebUser(), 
                    "CompetenceManager", 
                    "AddCompetencesToEventType", 
                    ex, 
                    eventType, 
                    competencesId);
            }

            return false;
        }

        /// <summary>
        /// Adds competences to a eventType.
        /// </summary>
        /// <param name="eventType">
        /// The event type id
        /// </param>
        /// <param name="competencesId">
        /// The competence id's
        /// </param>
        /// <returns>>
        /// True if it was successfull.
        /// </returns>
        public static bool AddCompetencesToEventTypeInApp(string eventType, string competencesId, string userId)
        {
            try
            {
                // Same as AddCompetencesToEventType, but the acting user is passed in rather than
                // taken from the web session. The error is still logged against the session user
                // and under the name of the other method.
                if (CompetenceDB.AddCompetencesToEventType(eventType, competencesId, userId))
                {
                    DeleteCacheDependencies();
                    return true;
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(
                    Util.RetriveCurrentWebUser(),
                    "CompetenceManager",
                    "AddCompetencesToEventType",
                    ex,
                    eventType, 
                    competencesId);
            }

            return false;
        }

        /// <summary>
        /// Delete a competence.
        /// </summary>
        /// <param name="competenceId">
        /// The competence id to delete.
        /// </param>
        /// <returns>
        /// True if it was successfull.
        /// </returns>
        public static bool DeleteCompetence(string competenceId)
        {
            try
            {
                if (CompetenceDB.DeleteCompetence(competenceId))
                {
                    DeleteCacheDependencies();
                    return true;
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(
                    Util.RetriveCurrentWebUser(), 
                    "CompetenceManager", 
                    "DeleteCompetence", 
                    ex, 
                    competenceId);
            }

            return false;
        }

        /// <summary>
        /// Delete cache dependencies.
        /// </summary>
        public static void DeleteCacheDependencies()
        {
            // Clears the company's competence list and every cached user list of the company,
            // found by prefix, because user lists carry competences. The company comes from the
            // session, so this only clears the right entries when called in that company's
            // request.
            try
            {
                CacheManager.DeleteCache("ListAllCompetenceByCompanyId_" + Util.CompanyId());
                CacheManager.DeleteCacheStartsWith("GetUserListFromCompanyId_" + Util.CompanyId());
            }
            catch (Exception ex)
            {
                // Failures here are only logged, so a caller that reports success may still leave
                // stale cache entries.
                DBErrorLog.Log(
                    Util.RetriveCurrentWebUser(), 
                    "CompetenceManager", 
                    "DeleteCacheDependencies", 
                    ex);
            }
        }

        /// <summary>
        /// List one users competences.
        /// </summary>
        /// <param name="pkId">
        /// The user pkId.
        /// </param>
        /// <returns>
        /// List with competences for user.
        /// </returns>
        public static List<tblUserCompetence> ListUsersCompetences(string pkId)
        {
            try
            {
                return CompetenceDB.ListUserCompetence(pkId);
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(
                    Util.RetriveCurrentWebUser(), 
                    "CompetenceManager", 
                    "ListUsersCompetences", 
                    ex, 
                    pkId);
            }

            return null;
        }

        /// <summary>
        /// List the eventTypes competences.
        /// </summary>
        /// <param name="eventTypeId">
        /// The event type id.
        /// </param>
        /// <returns>
        /// List with competences.
        /// </returns>
        public static List<tblEventTypeCompetence> ListEventTypeCompetences(string eventTypeId)
        {
            try
            {
                return CompetenceDB.ListEventTypeCompetences(eventTypeId);
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(
                    Util.RetriveCurrentWebUser(), 
                    "CompetenceManager", 
                    "ListEventTypeCompetences", 
                    ex, 
                    eventTypeId);
            }

            return null;
        }

        /// <summary>
        /// List users future events where the user lacks competence on event.
        /// </summary>
        /// <param name="userId">
        /// The user id.
        /// </param>
        /// <param name="competencesId">
        /// The competence's id.
        /// </param>
        /// <returns>
        /// A list with events where the user doesn't have the competence needed on the event.
        /// </returns>
        public static List<tblEvent> ListFutureEventsWhereUserLacksCompetence(string userId, string competencesId)
        {
            try
            {
                return CompetenceDB.ListFutureEventsWhereUserLacksCompetence(userId, competencesId);
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(
                    Util.RetriveCurrentWebUser(), 
                    "CompetenceManager", 
                    "ListFutureEventsWhereUserLacksCompetence", 
                    ex, 
                    userId);
            }

            return null;
        }

        /// <summary>
        /// Lists all user on future schemas with this eventtype.
        /// </summary>
        /// <param name="eventTypeId">
        /// The list of userIds with this eventType on there schemas
        /// </param>
        /// <returns>
        /// A list of user Ids.
        /// </returns>
        public static List<string> ListUsersWithEventTypeOnFutureSchema(string eventTypeId)
        {
            try
            {
                return CompetenceDB.ListUsersWithEventTypeOnFutureSchema(eventTypeId);
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(
                    Util.RetriveCurrentWebUser(), 
                    "CompetenceManager", 
                    "ListUsersWithEventTypeOnFutureSchema", 
                    ex, 
                    eventTypeId);
            }

            return null;
        }

        /// <summary>
        /// List all user on future schemas with this eventtype.
        /// </summary>
        /// <param name="eventTypeId">
        /// The list of userIds with this eventType on there schemas
        /// </param>
        /// <returns>
        /// A list of user Ids.
        /// </returns>
        public static List<pListUsersWithFutureEventTypeCounter_Result> ListUsersWithFutureEventTypeCounter(string eventTypeId)
        {
            try
            {
                return CompetenceDB.ListUsersWithFutureEventTypeCounter(eventTypeId);
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(
                    Util.RetriveCurrentWebUser(),
                    "CompetenceManager",
                    "ListUsersWithFutureEventTypeCounter",
                    ex,
                    eventTypeId);
            }

            return null;
        }

        /// <summary>
        /// Checks if a user has competence to book an event. But also on which eventtype the event is having.
        /// </summary>
        /// <param name="cEvent">
        /// The event to check if user has competence.
        /// </param>
        /// <param name="cUser">
        /// The user to check if user has competence to book the event.
        /// </param>
        /// <param name="eventTypeId">
        /// The event type
        /// </param>
        /// <param name="deniedText">
        /// Text describes why user is denied to book the event.
        /// </param>
        /// <returns>
        /// True if the user has all competences needed to book the event.
        /// </returns>
        public static bool UserHasEventCompetence(tblEvent cEvent, tblUsers cUser, string eventTypeId, ref string deniedText)
        {
            try
            {
                // With no user passed, the check falls back to the user already booked on the
                // event, cEvent.FkUserId.
                if (cUser == null)
                {
                    UserManger userManager = new UserManger();
                    cUser = userManager.RetriveUser(cEvent.FkUserId, true);
                }

                // An explicit eventTypeId wins over the event's own type, so a caller can check
                // the user against a type the event does not have yet. Only competences with
                // requiresCompetence set count, and a null list from ListEventTypeCompetences
                // makes Where throw, which ends in the catch below.
                var eventTypeCompetences = ListEventTypeCompetences(eventTypeId ?? cEvent.FkEventTypeId).Where(c => c.requiresCompetence).ToList();
                // Only rows with hasCompetence set count as held; a row with it cleared is treated
                // as if the user lacked that competence.
                var userCompetences = ListUsersCompetences(cUser.pkId).Where(c => c.hasCompetence).ToList();

                // A user with no active competences is denied as soon as the type requires at
                // least one, with no need to compare ids.
                if (!userCompetences.Any() && eventTypeCompetences.Any())
                {
                    deniedText = string.Format("{0} saknar en eller flera kompetenser som krävs för detta pass.", cUser.FullName);
                    return false;
                }

                // Neither side has anything, so there is nothing to check and booking is allowed.
                if (!userCompetences.Any() && !eventTypeCompetences.Any())
                {
                    return true;
                }

                var localCompetences = userCompetences.Select(l => l.fkCompetenceId).ToList();

                foreach (var eventComp in eventTypeCompetences)
                {
                    // Always false here, since the list was filtered on requiresCompetence above;
                    // the check only matters if that filter is removed.
                    if (eventComp.requiresCompetence == false)
                        continue;

                    // One missing required competence is enough to deny; the same text is used
                    // whichever one is missing.
                    if (!localCompetences.Contains(eventComp.fkCompetenceId))
                    {
                        deniedText = string.Format("{0} saknar en eller flera kompetenser som krävs för detta pass.", cUser.FullName);
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                // On any failure the booking is denied with a general message rather than allowed.
                // If cEvent itself is null, reading cEvent.pkId here throws again out of the
                // catch.
                DBErrorLog.Log(
                    Util.RetriveCurrentWebUser(), 
                    "CompetenceManager", 
                    "UserHasEventCompetence", 
                    ex, 
                    cEvent.pkId);
                deniedText = "Något gick fel, försök igen och kontakta supporten om felet kvarstår.";
                return false;
            }

            // Reached when every required competence is held, including a user who has competences
            // while the type requires none.
            return true;
        }
    }
}
