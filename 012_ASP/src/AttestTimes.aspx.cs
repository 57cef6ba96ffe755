/*
 * Page methods that delete reported and attested work times. DeleteStaffTime reads the event
 * linked to a staff time before deleting it. It then runs the flex-balance update with code 3 and
 * clears the user's event caches when the event was the caller's own. DeleteAttestedTime first
 * restores the event type's original times through ReturnOriginalTime. It then deletes either the
 * event with its staff time or just the attested times, optionally adjusts flex balance with code
 * 4, and clears the schema cache. Both return a Swedish status message.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ixnerix.BusinessObject;
using Ixnerix.BusinessLogic.StaffTimer;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using Ixnerix.Common;
using CacheManager = Ixnerix.BusinessLogic.CacheManager;

public partial class Ajax_attest_AttestTimes : System.Web.UI.Page
{
    /// <summary>
    /// One manager instance shared by all the static page methods.
    /// </summary>
    private static readonly Manager StaffTimerManager = Ixnerix.BusinessLogic.StaffTimer.Manager.Instance;
    
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
     
    }


    [System.Web.Services.WebMethod]
    public static string DeleteStaffTime(string staffTimerId)
    {
        // Fetched before Delete runs, so the event is read while the staff time still exists; it
        // is null if the lookup fails.
        Ixnerix.DataAccessLayer.tblEvent currEvent = GetEventByStaffTimerId(staffTimerId);

        // Returned unchanged when the user has no level or the id is empty.
        string result = "Rapporterad tid kunde inte hittas";
        bool usedToModify = false;

        if (IxbeDex.CurrentUser.User.UserLevel.HasValue)
        {
            int UL = IxbeDex.CurrentUser.User.UserLevel.Value;

            if (!String.IsNullOrEmpty(staffTimerId))
            {
                if (StaffTimerManager.Delete(staffTimerId))
                {
                    if (currEvent != null)
                    {
                        // True only when the event's owner is the caller; it decides whether the
                        // caller's caches are cleared.
                        usedToModify = currEvent.FkUserId == IxbeDex.CurrentUser.User.pkId;

                        //Flexsaldo
                        (new UserManger()).CallFlexSaldo(currEvent, IxbeDex.CurrentUser.User.pkId, 3);
                    }
                    // Set even when no event was found, in which case flex balance and caches are
                    // left untouched.
                    result = "ok";

                    if (usedToModify)
                        DeleteStaffTimeCache();
                }
                else
                    result = "Passet kunde inte tas bort";
            }

        }
        return result;
    }

    /// <summary>
    /// Removes every cache entry whose key starts with these prefixes. For company "C1" and user
    /// "U7", the first prefix is "GetEventFromDateIdAndUserId_C1_U7". The attest prefix is scoped
    /// to the company only, so it clears attest lists for all of the company's users.
    /// </summary>
    public static void DeleteStaffTimeCache()
    {
        //Remove cache after save
        string currentUserId = IxbeDex.CurrentUser.User.pkId;
        string cId = IxbeDex.CurrentUser.CompanyId;
        CacheManager.DeleteCacheStartsWith("GetEventFromDateIdAndUserId_" + cId + "_" + currentUserId);
        CacheManager.DeleteCacheStartsWith("GetEventFromDateIdAndCompanyForAttest_" + cId);
        CacheManager.DeleteCacheStartsWith("GetEventFromDateIdAndUserIdForSalary_" + cId + "_" + currentUserId);
        
    }

    /// <summary>
    /// Returns null when the staff time is missing, has no event, or the lookup throws; a throw is
    /// logged first.
    /// </summary>
    public static Ixnerix.DataAccessLayer.tblEvent GetEventByStaffTimerId(string staffTimerId)
    {
        try
        {
            tblStaffTime staffTime = StaffTimerManager.GetFromId(staffTimerId);


            if (staffTime != null)
                if (staffTime.tblEvent != null)
                    return staffTime.tblEvent;
            return null;
        }
        catch (Exception ex)
        {
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "GetEventByStaffTimerId", ex);
            return null;
        }
    }

    /// <summary>
    /// Delete the attestedtime
    /// </summary>
    /// <param name="eventId">Clikked event</param>
    /// <returns></returns>
    [System.Web.Services.WebMethod]
    public static string DeleteAttestedTime(string eventId)
    {
        SchemaManager SM = SchemaManager.Instance;

        // Returned when restoring the original time fails or eventId is null.
        string result = "Attesterad tid kunde inte hittas. Ladda om sidan och försök igen";
        try
        {
            //delete the thing if nessesary
            if (ReturnOriginalTime(eventId))
            {
                //Get the event being clikked
                if (eventId != null)
                {
                    Ixnerix.DataAccessLayer.tblEvent currentEvent = SM.RetriveEvent(eventId);

                    // Reads the company's AttestAdjustFlexSaldo setting, which decides below
                    // whether flex balance is adjusted.
                    tblCompanySettingsMapping csMapping = CompanyManager.Instance.GetCompanySettingsMappingByCompanyIdAndSettingId(IxbeDex.CurrentCompany.GetCompany().pkId, (int)Constants.CompanySettings.AttestAdjustFlexSaldo);

                    bool schemaEventIsCreated;
                    // Events created by the staff timer are deleted together with their staff
                    // time; other events only lose their attested times.
                    if (currentEvent.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.STAFF_TIMER_CREATED)
                        schemaEventIsCreated = SM.DeleteEventAndEventStaffTime(currentEvent, IxbeDex.CurrentUser.User.pkId);
                    else
                        schemaEventIsCreated = Ixnerix.BusinessLogic.SchemaManager.Instance.DeleteAttestedTimes(currentEvent);

                    if (schemaEventIsCreated)
                    {
                        // Flex balance is adjusted only when the setting exists and its boolean is
                        // set to true.
                        if (csMapping != null)
                            if (csMapping.val_bool.HasValue)
                                if (csMapping.val_bool.Value)
                                    (new UserManger()).CallFlexSaldo(currentEvent, IxbeDex.CurrentUser.User.pkId, 4);

                        // Runs only after a successful delete, so the cache is not cleared after a
                        // failure.
                        SM.PublicDeleteCacheEvent();

                        result = "Attesteringen har tagits bort.";
                    }

                }
            }

        }
        catch (Exception ex)
        {
            // Any exception, including a null event from RetriveEvent, is logged and turned into a
            // generic retry message.
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "DeleteAttestedTime", ex);
            result = "Något gick fel. Ladda om sidan och försök igen. Om felet återkommer hör av dig till supporten.";

        }

        return result;
    }

    /// <summary>
    /// Writes the event's original work times back onto its event type. It returns true only when
    /// UpdateEventType succeeds. If the attested-time lookup returns null, reading it throws, and
    /// the exception is logged and gives false.
    /// </summary>
    private static bool ReturnOriginalTime(string currentEventId)
    {
        try
        {
            Ixnerix.DataAccessLayer.tblEvent currentEvent = Ixnerix.BusinessLogic.SchemaManager.Instance.RetrieveEventWithAllInfo(currentEventId);
            tblAttestedTimes atestedTime = new AttestedTimes().GetAttestedTimesFromEventId(currentEventId);


            //if it has break time update eventtype
            if (atestedTime.originalBreakStartTime.HasValue)
            {
                currentEvent.tblEventType.BreakInMinutes = atestedTime.originalBreakInMinutes;
                currentEvent.tblEventType.BreakStartTime = atestedTime.originalBreakStartTime.Value;
            }

            // Only the time of day is kept; an original start at 07:30 sets TimeStart to 07:30:00,
            // whatever the date.
            currentEvent.tblEventType.TimeStart = currentEvent.OriginalWorkStartDateTime.TimeOfDay;
            currentEvent.tblEventType.TimeEnd = currentEvent.OriginalWorkEndDateTime.TimeOfDay;

            if (Ixnerix.BusinessLogic.SchemaManager.Instance.UpdateEventType(currentEvent.tblEventType,
                             IxbeDex.CurrentCompany.GetCompany().pkId))
            {
               
            return true;
            }

        }
        catch (Exception ex)
        {
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "ReturnOriginalTime", ex);
        }
        return false;
    }
}
