/*
 * Wraps UserManger and SchemaManager calls for comp-time (overtime) balances tied to events.
 * Several methods turn any exception into a DBErrorLog entry and a false result, so callers only
 * see success or failure. Where the manager needs to know who acts, the current user's pkId from
 * IxbeDex.CurrentUser is passed. Successful balance changes also delete related cache entries so
 * later reads reload fresh data.
 */
using System;
using System.Linq;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;

public class Overtime
{
    /// <summary>
    /// These static managers are created once and shared by every call in the application.
    /// </summary>
    private static readonly UserManger Um = new UserManger();
    private static readonly SchemaManager Sm = SchemaManager.Instance;

    /// <summary>
    /// Returns false without writing anything when the company's UseOvertime setting is off. Only
    /// event classes of the ÖvertidKomptid type are written, with action code 1; other classes
    /// return false without any message. A null eventClass sets the error message and returns
    /// false.
    /// </summary>
    public static bool CreateOrUpdateOvertime(string pkUserId, string eventId, tblEventClass eventClass)
    {
        try
        {
            var result = false;

            var overTimeActive = CompanyManager.Instance.GetCompanySettings<bool>(IxbeDex.CurrentCompany.GetCompany().pkId,
                (int)Ixnerix.Common.Constants.CompanySettings.UseOvertime);

            if (!overTimeActive)
            {
                return false;
            }

            if (eventClass != null)
            {
                if (eventClass.fkEventClassTypeId == (int)Ixnerix.Common.Constants.EventClassType.ÖvertidKomptid) //comptime
                {
                    result = Um.CreateOrUpdateOvertime(pkUserId, eventId, eventClass, 1);
                }

                if (result)
                {
                    GlobalFunctions.SetSuccessMessage("Ditt kompsaldo har uppdaterats.");
                    EmptyCache();
                }
            }
            else
            {
                GlobalFunctions.SetErrorMessage("Ditt kompsaldo kunde inte uppdateras.");
            }

            return result;
        }
        catch (Exception ex)
        {
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "CreateOrUpdateOvertime", ex);
            return false;
        }
    }

    /// <summary>
    /// Converts a new total into a change and an action code. Example: original 0 and new 120 give
    /// 120 with action 1. Original 60 and new 90 give 30 with action 3. Original 60 and new 40 give
    /// -20 with action 5. Original 60 and new 60 give 0 and keep the default action 1.
    /// </summary>
    public static bool CreateOrUpdateOvertimeSaldo(string pkUserId, string eventId, int newOvertimeSaldo, int orgOvertimeSaldo)
    {
        try
        {
            var saldo = 0;
            var actionType = 1;

            // An original of zero or less counts as having no balance, so the whole new value is
            // stored rather than a difference.
            if (orgOvertimeSaldo < 1)
            {
                saldo = newOvertimeSaldo;
            }
            else
            {
                saldo = newOvertimeSaldo - orgOvertimeSaldo;
            }

            if (orgOvertimeSaldo == 0 && saldo > 0)
            {
                actionType = 1; //add
            }

            if (orgOvertimeSaldo != 0 && saldo > 0)
            {
                actionType = 3; //edit (added new)
            }

            if (orgOvertimeSaldo != 0 && saldo < 0)
            {
                actionType = 5; //edit (remove)
            }

            return Um.CreateOrUpdateOvertime(pkUserId, eventId, saldo, actionType);
        }
        catch (Exception ex)
        {
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "CreateOrUpdateOvertimeSaldo", ex, pkUserId, eventId, newOvertimeSaldo, orgOvertimeSaldo);
            return false;
        }
    }

    public static bool CreateOrUpdateOvertimeForAbsence(string pkUserId, string eventId, int saldo)
    {
        return Um.CreateOrUpdateOvertimeForAbsence(pkUserId, eventId, saldo);
    }

    public static bool RemoveAbsenceAndReturnOvertime(string eventId, string userId)
    {
        return Um.RemoveAbsenceAndReturnOvertime(eventId, userId, ((tblUsers)IxbeDex.CurrentUser.User).pkId, DateTime.Now);
    }

    /// <summary>
    /// Text that is not an integer returns false without calling the manager. On success the
    /// company's cached record is deleted so the new balance is read again.
    /// </summary>
    public static bool ChangeOvertimeSaldoForUser(string userId, string newOvertimeSaldo)
    {
        try
        {
            int newOvertimeSaldoParsed;
            if (int.TryParse(newOvertimeSaldo, out newOvertimeSaldoParsed))
            {
                if (Um.ChangeOvertimeSaldoForUser(userId, newOvertimeSaldoParsed, ((tblUsers)IxbeDex.CurrentUser.User).pkId))
                {
                    CacheManager.DeleteCache("GetCompanyById_" + IxbeDex.CurrentUser.CompanyId);
                    return true;
                }
            }

            return false;
        }
        catch (Exception ex)
        {
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "ChangeOvertimeSaldoForUser", ex);
            return false;
        }
    }

    /// <summary>
    /// Uses action code 5, the same code that CreateOrUpdateOvertimeSaldo uses for a reduction.
    /// </summary>
    public static bool RemoveOvertimeByEvent(string pkUserId, string eventId)
    {
        return Um.RemoveOvertimeByEvent(pkUserId, eventId, 5);
    }

    public static bool DeleteAllOvertimeOnEventInDB(string eventId, string userId)
    {
        return Sm.DeleteAllOvertimeOnEvent(eventId, userId);
    }

    /// <summary>
    /// The manager signals success with a return value of 0.
    /// </summary>
    public static bool DeleteOvertimeByEventId(string pkEventId, string fkUserId)
    {
        return Um.DeleteOvertimeByEventId(pkEventId, fkUserId, ((tblUsers)IxbeDex.CurrentUser.User).pkId) == 0;
    }

    /// <summary>
    /// Returns false when the id is not numeric, when no event class type has that id, or when the
    /// lookup throws. Otherwise it returns that type's hasFactor flag.
    /// </summary>
    public static bool HasFactor(string timeClassId)
    {
        try
        {
            var timeClassidParsed = 0;
            if (!int.TryParse(timeClassId, out timeClassidParsed))
            {
                return false;
            }

            var eventClassType = Sm.ListAllEventTypeClass()
                    .FirstOrDefault(classType => classType.id == timeClassidParsed);

            return eventClassType != null && eventClassType.hasFactor;
        }
        catch (Exception ex)
        {
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "HasFactor", ex);
            return false;
        }
    }

    /// <summary>
    /// The cache key combines the current web user's company id with a "komptid" suffix, so only
    /// that company's comp-time user list is dropped.
    /// </summary>
    private static void EmptyCache()
    {
        CacheManager.DeleteCache("GetUserAllListFromCompanyId_" + ((tblUsers)Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser()).FkCompanyId  + "komptid");
    }
}
