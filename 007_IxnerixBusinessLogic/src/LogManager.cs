/*
 * Builds Swedish log subjects for added or deleted shift events and for the outcomes of staff time
 * stamps (flex, comp time, overtime and sick leave). Each subject is written through
 * EventLogManager.Instance.AddLogChange, so every entry is stored as a Change entry and clears the
 * company's cached log pages. Each method looks up the related event so it can add the event type
 * name, the date and the start and end times. The acting user's full name comes from the current
 * web user. Any exception is recorded with DBErrorLog and reported as a false return instead of
 * being thrown.
 */
using System;
using System.Linq;
using System.Web;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic.StaffTimer;

namespace Ixnerix.BusinessLogic
{
    public class LogManager
    {
        public static bool LogEvent(tblEvent eventToLog, bool isDeleteEvent)
        {
            try
            {
                string description = "";
                string subject;
                var userManger =new UserManger();
                
                // Looks up the company's three system users by fixed user name. If one is missing,
                // ToList()[0] throws, which ends in the catch block and returns false.
                string userAdId = userManger.RetriveSystemUserFromCompanyId(Util.CompanyId()).Where(u => u.UserName == "__StaffNeedsDynamicUser").ToList()[0].pkId;
                string userAdId2 = userManger.RetriveSystemUserFromCompanyId(Util.CompanyId()).Where(u => u.UserName == "__StaffNeedsUser").ToList()[0].pkId;
                string requestJobbUserId = userManger.RetriveSystemUserFromCompanyId(Util.CompanyId()).Where(u => u.UserName == "__RequestJobbUser").ToList()[0].pkId;

                string staffFullName = userManger.RetriveUser(eventToLog.FkUserId, true).FullName;
                string extraText = "";

                // Shifts that belong to the system users get a fixed label instead of a person's
                // name: "Behov" for either staff-needs user and "Jobbförfrågningar" for the
                // request-job user.
                if (eventToLog.FkUserId == userAdId || eventToLog.FkUserId == userAdId2)
                {
                    staffFullName = "Behov";
                }
                else if (eventToLog.FkUserId == requestJobbUserId)
                {
                    staffFullName = "Jobbförfrågningar";
                }

                // extraText is the type name plus ", " and is placed before the date inside the
                // parentheses. It stays empty when the event has no type or the type's name is
                // empty.
                if (eventToLog.tblEventType != null && eventToLog.tblEventType.Name != "")
                {
                    extraText = eventToLog.tblEventType.Name + ", ";
                }



                // The placeholders are used out of order: {4} is the staff name, {5} the type
                // text, {1} the date, and {2} and {3} the start and end times. A delete gets an
                // empty body, while an insert gets "ID: " plus the event id.
                if (isDeleteEvent)
                {
                    subject = String.Format("{0} har tagit bort ett pass från {4} ({5}{1}, {2}-{3})", Util.RetriveCurrentWebUser().FullName, eventToLog.WorkStartDateTime.ToShortDateString(), eventToLog.WorkStartDateTime.ToShortTimeString(), eventToLog.WorkEndDateTime.ToShortTimeString(), staffFullName, extraText);
                }
                else
                {
                    subject = String.Format("{0} har lagt till ett nytt pass på {4} ({5}{1}, {2}-{3})", Util.RetriveCurrentWebUser().FullName, eventToLog.WorkStartDateTime.ToShortDateString(), eventToLog.WorkStartDateTime.ToShortTimeString(), eventToLog.WorkEndDateTime.ToShortTimeString(), staffFullName, extraText);
                    description = "ID: " + eventToLog.pkId;

                    
                }
                // No user or company is passed here, so AddLogChange takes both from the current
                // web user.
                EventLogManager.Instance.AddLogChange(subject, description);
                    
				return true;
			}
			catch (Exception ex)
			{
				DBErrorLog.Log(Util.RetriveCurrentWebUser(), "LogEvent", ex, new object[] { eventToLog, "deleteEvent: " + isDeleteEvent.ToString()});
				return false;
			}
        }

        /// <summary>
        /// triggerId appears only in the error log. The stamp record is loaded by staffItemId, and
        /// its FkEventType is used to find the event.
        /// </summary>
        public static bool LogStaffTimerFlex(string staffItemId, int triggerId, int reason)
        {
			try
			{
				var staffItem = StaffTimer.Manager.Instance.GetFromId(staffItemId);
				var eventItem = SchemaManager.Instance.RetriveEventWithEventType(staffItem.FkEventType);

				string subject = "";
				string body = "ID: " + staffItem.FkEventType;

				string extraText = "";

				if (eventItem.tblEventType != null && eventItem.tblEventType.Name != "")
				{
					extraText = eventItem.tblEventType.Name + ", ";
				}


				// Stamp-in reasons show StampedStartTime and stamp-out reasons show
				// StampedEndTime. Any other reason value leaves the subject empty, but the entry
				// is still logged.
				switch (reason)
				{
					case (int)StaffTimerReasons.COMP_PositiveEarlyStampedIn:
						subject = String.Format("{0} har stämplat in tidigt ({1}) och ökat på sitt flexsaldo. ({2}{3}, {4}-{5})",Util.RetriveCurrentWebUser().FullName, staffItem.StampedStartTime, extraText , eventItem.WorkStartDateTime.ToShortDateString(), eventItem.WorkStartDateTime.ToShortTimeString(), eventItem.WorkEndDateTime.ToShortTimeString());
						break;
					case (int)StaffTimerReasons.COMP_LateStampedIn:
						subject = String.Format("{0} har stämplat in sent ({1}) och minskat sitt flexsaldo. ({2}{3}, {4}-{5})", Util.RetriveCurrentWebUser().FullName, staffItem.StampedStartTime, extraText, eventItem.WorkStartDateTime.ToShortDateString(), eventItem.WorkStartDateTime.ToShortTimeString(), eventItem.WorkEndDateTime.ToShortTimeString());
						break;
					case (int)StaffTimerReasons.COMP_EarlyStampedOut:
						subject = String.Format("{0} har stämplat ut tidigt ({1}) och minskat sitt flexsaldo. ({2}{3}, {4}-{5})", Util.RetriveCurrentWebUser().FullName, staffItem.StampedEndTime, extraText, eventItem.WorkStartDateTime.ToShortDateString(), eventItem.WorkStartDateTime.ToShortTimeString(), eventItem.WorkEndDateTime.ToShortTimeString());
						break;
					case (int)StaffTimerReasons.COMP_LateStampedOut:
						subject = String.Format("{0} har stämplat ut sent ({1}) och ökat på sitt flexsaldo. ({2}{3}, {4}-{5})", Util.RetriveCurrentWebUser().FullName, staffItem.StampedEndTime, extraText, eventItem.WorkStartDateTime.ToShortDateString(), eventItem.WorkStartDateTime.ToShortTimeString(), eventItem.WorkEndDateTime.ToShortTimeString());
						break;
				}

                EventLogManager.Instance.AddLogChange(subject, body); ;
				return true;
			}
			catch (Exception ex)
			{
				DBErrorLog.Log(Util.RetriveCurrentWebUser(), "LogStaffTimerFlex", staffItemId, ex, new object[] { triggerId, reason});
				return false;
			}
        }

        public static bool LogStaffTimerAddEventClass(tblStaffTime item, int reason, int diffInMinutes)
        {
			try
			{
				var eventItem = SchemaManager.Instance.RetriveEventWithEventType(item.FkEventType);
				string subject = "";
				string body = "ID: " + eventItem.pkId;

				string extraText = "";

				if (eventItem.tblEventType != null && eventItem.tblEventType.Name != "")
				{
					extraText = eventItem.tblEventType.Name + ", ";
				}

				// The four reasons split early stamp-in and late stamp-out by outcome: either the
				// comp balance grew or the "Övertid - Betalning" hour class was added.
				// diffInMinutes is printed as given. An unmatched reason logs an empty subject.
				switch (reason)
				{
					case (int)StaffTimerReasons.COMP_PositiveEarlyStampedInAddOneHourAndIncreaseComp:
						subject = String.Format("{0} har stämplat in {1} minuter innan passet börjat och ökat sitt kompsaldo. ({2}{3}, {4}-{5})", Util.RetriveCurrentWebUser().FullName, diffInMinutes, extraText, eventItem.WorkStartDateTime.ToShortDateString(), eventItem.WorkStartDateTime.ToShortTimeString(), eventItem.WorkEndDateTime.ToShortTimeString());
						break;
					case (int)StaffTimerReasons.COMP_PositiveEarlyStampedInAddOneHourAndAddWorkingTime:
						subject = String.Format("{0} har stämplat in {1} minuter innan passet börjat och lagt till timklassen \"Övertid - Betalning\". ({2}{3}, {4}-{5})", Util.RetriveCurrentWebUser().FullName, diffInMinutes, extraText, eventItem.WorkStartDateTime.ToShortDateString(), eventItem.WorkStartDateTime.ToShortTimeString(), eventItem.WorkEndDateTime.ToShortTimeString());
						break;
					case (int)StaffTimerReasons.COMP_PositiveLateStampedOutAddOneHourAndIncreaseComp:
						subject = String.Format("{0} har stämplat ut {1} minuter efter passets slut och ökat sitt kompsaldo. ({2}{3}, {4}-{5})", Util.RetriveCurrentWebUser().FullName, diffInMinutes, extraText, eventItem.WorkStartDateTime.ToShortDateString(), eventItem.WorkStartDateTime.ToShortTimeString(), eventItem.WorkEndDateTime.ToShortTimeString());
						break;
					case (int)StaffTimerReasons.COMP_PositiveLateStampedOutAddOneHourAddWorkingTime:
						subject = String.Format("{0} har stämplat ut {1} minuter efter passets slut och lagt till timklassen \"Övertid - Betalning\". ({2}{3}, {4}-{5})", Util.RetriveCurrentWebUser().FullName, diffInMinutes, extraText, eventItem.WorkStartDateTime.ToShortDateString(), eventItem.WorkStartDateTime.ToShortTimeString(), eventItem.WorkEndDateTime.ToShortTimeString());
						break;
				}

                EventLogManager.Instance.AddLogChange(subject, body); ;
				return true;
			}
			catch (Exception ex)
			{
				DBErrorLog.Log(Util.RetriveCurrentWebUser(), "LogStaffTimerAddEventClass", item.pkId, ex, new object[] { reason });
				return false;
			}
        }

        public static bool LogStaffTimerUseOvertime(tblStaffTime item, int reason, int diffInMinutes)
        {
			try
			{
				var eventItem = SchemaManager.Instance.RetriveEventWithEventType(item.FkEventType);
				string subject = "";
				string body = "ID: " + eventItem.pkId;
				string extraText = "";

				if (eventItem.tblEventType != null && eventItem.tblEventType.Name != "")
				{
					extraText = eventItem.tblEventType.Name + ", ";
				}

				// Only late stamp-in and early stamp-out are handled, and both reduce the comp
				// balance. Any other reason logs an empty subject.
				switch (reason)
				{
					case (int)StaffTimerReasons.COMP_LateStampedInUseOvertimeDecreaseComp:
						subject = String.Format("{0} har stämplat in {1} minuter efter passets början och minskat sitt kompsaldo. ({2}{3}, {4}-{5})", Util.RetriveCurrentWebUser().FullName, diffInMinutes, extraText, eventItem.WorkStartDateTime.ToShortDateString(), eventItem.WorkStartDateTime.ToShortTimeString(), eventItem.WorkEndDateTime.ToShortTimeString());
						break;
					case (int)StaffTimerReasons.COMP_NegativeEarlyStampedOutUseOvertime:
						subject = String.Format("{0} har stämplat ut {1} minuter innan passets slut och minskat sitt kompsaldo. ({2}{3}, {4}-{5})", Util.RetriveCurrentWebUser().FullName, diffInMinutes, extraText, eventItem.WorkStartDateTime.ToShortDateString(), eventItem.WorkStartDateTime.ToShortTimeString(), eventItem.WorkEndDateTime.ToShortTimeString());
						break;
				}

                EventLogManager.Instance.AddLogChange(subject, body); ;
				return true;
			}
			catch (Exception ex)
			{
				DBErrorLog.Log(Util.RetriveCurrentWebUser(), "LogStaffTimerUseOvertime", item.pkId, ex, new object[] { reason });
				return false;
			}
        }

        public static bool LogStaffTimerAddSickLeave(tblStaffTime item, int reason, int diffInMinutes)
        {
			try
			{
				var eventItem = SchemaManager.Instance.RetriveEventWithEventType(item.FkEventType);
				string subject = "";
				string body = "ID: " + eventItem.pkId;
				string extraText = "";

				if (eventItem.tblEventType != null && eventItem.tblEventType.Name != "")
				{
					extraText = eventItem.tblEventType.Name + ", ";
				}

				string addonText = "";

				// The absence label is "Sjuk" or "VAB" depending on the reason, and it stays empty
				// for any other value. Unlike the other methods, the subject is built whatever the
				// reason.
				switch (reason)
				{
					case (int)StaffTimerReasons.ADD_ItemIsSick:
						addonText = "Sjuk";
						break;
					case (int)StaffTimerReasons.ADD_ItemIsVAB:
						addonText = "VAB";
						break;
				}

				// {6} places the absence label in quotes before the parenthesised event details.
				subject = String.Format("{0} har stämplat ut {1} minuter innan passets slut och angett frånvaron som \"{6}\". ({2}{3}, {4}-{5})", Util.RetriveCurrentWebUser().FullName, diffInMinutes, extraText, eventItem.WorkStartDateTime.ToShortDateString(), eventItem.WorkStartDateTime.ToShortTimeString(), eventItem.WorkEndDateTime.ToShortTimeString(), addonText);

                EventLogManager.Instance.AddLogChange(subject, body); ;
				return true;
			}
			catch (Exception ex)
			{
				// The error context includes the record's DateOut together with the reason.
				DBErrorLog.Log(Util.RetriveCurrentWebUser(), "LogStaffTimerAddSickLeave", item.pkId, ex, new object[] { item.DateOut, reason});
				return false;
			}
        }
    }
}
