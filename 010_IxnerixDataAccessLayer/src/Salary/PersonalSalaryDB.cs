/*
 * Turns a stored event into the pieces that salary processing works with: the absence booked on
 * it, the timed segments of its event classes and the add-ons of its event type, plus plain
 * holders for OB and cost figures. AbsenceHelper and EventTimeHelper are singletons reached
 * through Instance that hold no data of their own. Each method reads navigation properties already
 * loaded on the tblEvent passed in. The absence path places clock times on dates relative to the
 * shift start, so times after midnight land on the next day. The hours and add-on paths look up
 * their type rows in lists shared through CacheManager under fixed keys, loading them from
 * SalaryDB on the first miss.
 */
using Ixnerix.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace Ixnerix.DataAccessLayer.Salary
{
    /// <summary>
    /// Helper to retrive and retunr Information about Absence
    /// </summary>
    public class AbsenceHelper
    {
        /// <summary>
        /// Created once when the class is first used, and the private constructor stops further
        /// instances, so every caller shares this object.
        /// </summary>
        private static AbsenceHelper _instance = new AbsenceHelper();   
        private AbsenceHelper() 
        { 
        }

        public static AbsenceHelper Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Returns any absence associated with the event. If no absence are found zero values are returned and isSet equals false;
        /// </summary>
        /// <param name="evt"></param>
        /// <returns></returns>
        public EventAbsence GetAbsenceFromEvent(tblEvent evt)
        {
            // Only the first linked absence row is read. With none, an empty EventAbsence is
            // returned, whose isSet is false.
            if(evt.tblEventAbsence.Any())
            {
                tblEventAbsence eventAbsence = evt.tblEventAbsence.FirstOrDefault();
                tblAbsence absence = eventAbsence.tblAbsence;
                TimeSpan? eventAbsenceStartTime = eventAbsence.startTime;
                TimeSpan? eventAbsenceStopTime = eventAbsence.stopTime;
                int absTimeInMinutes = eventAbsence.timeInMinutes;

                // An absence start earlier than the shift type's start is moved up to the shift
                // start; a null start is left as is. On a shift that crosses midnight such a start
                // falls after midnight and is kept.
                if (eventAbsenceStartTime.HasValue && eventAbsenceStartTime < evt.tblEventType.TimeStart && evt.tblEventType.TimeStart < evt.tblEventType.TimeEnd)
                {
                    eventAbsenceStartTime = evt.tblEventType.TimeStart;
                }
                // Caps the booked minutes at the event type's TimeUnit, so 600 booked on a 480
                // unit gives 480. The break step and the whole-event step below can overwrite this
                // value.
                if(absTimeInMinutes > evt.tblEventType.TimeUnit)
                {
                    absTimeInMinutes = evt.tblEventType.TimeUnit;
                }

                if (evt.BreakEndDateTime != null)
                {
                    if (evt.BreakStartDateTime != null)
                    {
                        // For a partial absence on a shift with a scheduled break, the minutes are
                        // recomputed from the absence's own clock span minus the part that
                        // overlaps the break, replacing the capped value. Example: an absence from
                        // 12:00 to 14:00 with a break from 12:30 to 13:00 gives 120 − 30 = 90
                        // minutes.
                        if (evt.tblEventType.BreakInMinutes.Value > 0 &&eventAbsence !=null && evt.tblEventAbsence!=null&& evt.tblEventAbsence.Count>0&&!evt.tblEventAbsence.FirstOrDefault().isWholeEvent)
                        {
                            DateTime scheduledAbsenceStart = GetStartDateTime(evt.WorkStartDateTime, eventAbsenceStartTime.Value);
                            // The stop is placed relative to the resolved start, not the shift
                            // start, so a stop that is earlier on the clock than the start moves
                            // to the following day.
                            DateTime scheduledAbsenceStop = GetStartDateTime(scheduledAbsenceStart, eventAbsenceStopTime.Value);

                            DateTime[] workTimeIntervall = { scheduledAbsenceStart, scheduledAbsenceStop };
                            DateTime[] breakTimeIntervall = { evt.BreakStartDateTime.Value, evt.BreakEndDateTime.Value };

                            int breakMinutes = (int)DateHelper.GetOverlapingMinutes(workTimeIntervall, breakTimeIntervall);

                            absTimeInMinutes = (int)(scheduledAbsenceStop - scheduledAbsenceStart).TotalMinutes - breakMinutes;
                        }
                    }
                }
                // A whole-event absence counts as the full TimeUnit, whatever was booked or
                // computed above.
                if (evt.tblEventAbsence!=null && evt.tblEventAbsence.Count > 0 && evt.tblEventAbsence.FirstOrDefault().isWholeEvent)
                {
                    absTimeInMinutes = evt.tblEventType.TimeUnit;
                }
                // A partial absence takes its start and end dates from the stored startTime and
                // stopTime, not from the clamped start, placed relative to the work start. A
                // whole-event absence spans the shift. TimeStart carries the clamped start.
                EventAbsence eo = new EventAbsence
                {
                    name = evt.tblEventAbsence.FirstOrDefault().tblAbsence.absenceName,
                    fkAbsenceType = evt.tblEventAbsence.FirstOrDefault().FkAbsenceId,
                    paXMLCode =  absence.paXMLCode,
                    vismaCode=absence.vismaCode,
                    hogiaCode=absence.hogiaCode,
                    personecCode=absence.personecCode,
                    minutes = absTimeInMinutes,
                    minutesThatCostEmployer = getEmployerCostMinutes(absTimeInMinutes, evt),
                    AbscenceStartDateTime = !evt.tblEventAbsence.FirstOrDefault().isWholeEvent ? GetStartDateTime(evt.WorkStartDateTime, evt.tblEventAbsence.FirstOrDefault().startTime.Value) : evt.WorkStartDateTime,
                    AbscenceEndDateTime = !evt.tblEventAbsence.FirstOrDefault().isWholeEvent ? GetStartDateTime(evt.WorkStartDateTime, evt.tblEventAbsence.FirstOrDefault().stopTime.Value) : getEndDateTime(evt.WorkStartDateTime, evt.WorkEndDateTime),
                    TimeStart = eventAbsenceStartTime
                };
                return eo;
            }
            return new EventAbsence();
        }

        /// <summary>
        /// Puts a clock time on the work day, or on the next day when it is earlier than the time
        /// of day of workDateTime. Example: a work start of 22:00 and an absence at 01:30 give
        /// 01:30 on the next day. A time equal to the work time stays on the same day.
        /// </summary>
        private static DateTime GetStartDateTime(DateTime workDateTime, TimeSpan absenceStartDateTime)
        {
            if (workDateTime.TimeOfDay > absenceStartDateTime)
                return workDateTime.Date.AddDays(1) + absenceStartDateTime;
            return workDateTime.Date + absenceStartDateTime;
        }

        /// <summary>
        /// An end that is not after the start means the shift runs past midnight, so the end is
        /// pushed one day later. Equal start and end therefore give a 24-hour span.
        /// </summary>
        private DateTime getEndDateTime(DateTime workStartDateTime, DateTime workEndDateTime)
        {
            if (workStartDateTime >= workEndDateTime)
                return workEndDateTime.AddDays(1);
            return workEndDateTime;
        }

        /// <summary>
        /// Positive minutes cost the employer 80 percent, truncated, only for absence id 6, so 45
        /// gives 36. For any other absence the cost is 0. Zero or negative input is returned
        /// unchanged.
        /// </summary>
        private int getEmployerCostMinutes(int absMinutes, tblEvent evt)
        {
            if (absMinutes > 0)
            {
                if (evt.tblEventAbsence.FirstOrDefault().FkAbsenceId == 6)
                {
                    return (int)(((double)absMinutes) * 0.8);
                }

                return 0;
            }
            return absMinutes;
        }

       
    }
    /// <summary>
    /// tblAbsence ids of the absence kinds that earn OB (SEM semester, SEMS saved semester).
    /// </summary>
    public enum AbsenceType
    {
        SEM = 2,
        SEMS = 10
    }
    public class EventAbsence
    {
        public string name { get; set; }
        public int fkAbsenceType { get; set; }
        public int minutes { get; set; }
        public int minutesThatCostEmployer { get; set; }
        public DateTime? AbscenceStartDateTime { get; set; }
        public DateTime? AbscenceEndDateTime { get; set; }
        public string paXMLCode { get; set; }
        public string vismaCode { get; set; }
        public int hogiaCode { get; set; }
        public string personecCode { get; set; }

        //needed to check the scheuled breaks
        public TimeSpan? TimeStart { get; set; }

        /// <summary>
        /// True only when a name was filled in, which only the found-absence path of
        /// GetAbsenceFromEvent does, and only if the absence row has a non-empty name.
        /// </summary>
        public Boolean isSet 
        { 
            get 
            {
                if (String.IsNullOrEmpty(name))
                    return false;
                return true;
            }
        }
    }

    public class EventCost
        {
            private decimal _OBCost;
            private decimal _AbsCost;
            private decimal _noOBCost;

            public decimal OBCost
            {
                get
                {
                    return _OBCost;
                }
                set
                {
                    _OBCost = value;
                }
            }

            public decimal AbsCost
            {
                get
                {
                    return _AbsCost;
                }
                set
                {
                    _AbsCost = value;
                }
            }

            public decimal noOBCost
            {
                get
                {
                    return _noOBCost;
                }
                set
                {
                    _noOBCost = value;
                }
            }

            /// <summary>
            /// Adds the OB and non-OB cost only; AbsCost is not part of the total.
            /// </summary>
            public decimal totalCost
            {
                get
                {
                    return OBCost + noOBCost;
                }
            }
            
        }
    class EventTimeHelper
    {
         private static EventTimeHelper _instance = new EventTimeHelper();
         private EventTimeHelper() { }

         public static EventTimeHelper Instance
         {
             get { return _instance; }
         }

         public List<EventHours> GenerateEventHoursFromEvent(tblEvent evt)
         {
             List<EventHours> hours = new List<EventHours>();
             if (evt.tblEventType != null && evt.tblEventType.tblEventClass != null && evt.tblEventType.tblEventClass.Count > 0)
             {
                 // Event class types are shared across calls under this cache key. A miss loads
                 // all types from SalaryDB and stores them for later calls.
                 List<tblEventClassType> ect = CacheManager.RetriveCache("GenerateEventHoursFromEvent") as List<tblEventClassType>;
                 if (ect == null)
                 {
                     ect = SalaryDB.Instance.GetAllEventClassTypes();
                     CacheManager.CreateCache("GenerateEventHoursFromEvent", ect);
                 }

                 foreach (tblEventClass ec in evt.tblEventType.tblEventClass)
                 {
                     DateTime startDate = evt.dateStart.Date;

                     //if event starts before the d.o.d of the start of a day then it starts the day after
                     if (ec.StartTime < evt.tblEventType.TimeStart)
                     {
                         startDate = startDate.AddDays(1);
                     }
                     // Example: an event type starting at 22:00 with a class from 02:00 to 06:00,
                     // on an event dated day D, gives D+1 02:00 to D+1 06:00. A class from 22:00
                     // to 02:00 stays on D and gets its end moved to D+1 by the check below.
                     DateTime startTime = startDate.Add(ec.StartTime);
                     DateTime endTime = startDate.Add(ec.EndTime);

                     if (endTime < startTime)
                         endTime = endTime.AddDays(1);

                     int typeId = Convert.ToInt32(ec.FkEventClassTypeId);

                     string name = "", acr = "", des="", paXMLCode="",visma="",personec="";
                     int hogiaCode=0;
                     // The first type row with a matching id supplies the names and payroll codes.
                     // With an empty type list the text fields stay empty and hogiaCode stays 0.
                     if (ect != null && ect.Count > 0)
                     {
                         var type = ect.Where(e => e.id == typeId).FirstOrDefault();
                         name = type.name;
                         des = type.description;
                         acr = type.acronym;
                         paXMLCode = type.paXMLCode;
                         visma = type.vismaCode;
                         hogiaCode = type.hogiaCode;
                         personec = type.personecCode;
                     }
                     EventHours eventHours = new EventHours
                     {
                         fkEventClassTypeId = ec.FkEventClassTypeId,
                         paXMLCode = paXMLCode,
                         vismaCode = visma,
                         hogiaCode = hogiaCode,
                         personecCode = personec,

                         acronym = acr,
                         description = des,
                         name = name,
                         StartTime = ec.StartTime,
                         StartDate = startTime,
                         EndTime = ec.EndTime,
                         EndDate = endTime,
                         Factor = ec.factor
                     };
                     hours.Add(eventHours);
                 }
             }

             return hours;
         }

         public List<EventAddon> GenerateEventAddonsFromEvent(tblEvent evt)
         {
             List<EventAddon> addons = new List<EventAddon>();
             if (evt.tblEventType != null && evt.tblEventType.tblEventAddon != null && evt.tblEventType.tblEventAddon.Count > 0)
             {
                 // Add-on types are cached under their own key in the same way as the class types
                 // above.
                 List<tblEventAddonType> eat = CacheManager.RetriveCache("GenerateEventAddonFromEvent") as List<tblEventAddonType>;
                 if (eat == null)
                 {
                     eat = SalaryDB.Instance.GetAllEventAddonTypes();
                     CacheManager.CreateCache("GenerateEventAddonFromEvent", eat);
                 }

                 foreach (tblEventAddon ea in evt.tblEventType.tblEventAddon)
                 {

                     int typeId = Convert.ToInt32(ea.fkEventAddonTypeId);

                     string name="", acr="", des="";
                     decimal value =0;
                     bool isPercent = false;
                     string paXMLCode="", visma="";
                     int hogia =0;
                     string petsec = "";

                     // The amount val_decimal is read only inside this branch, so with an empty
                     // type list every add-on carries value 0. Null payroll codes become "0" or 0,
                     // and the add-on's isActive copies the type's isActive flag.
                     if (eat != null && eat.Count > 0)
                     {
                         var type = eat.Where(e => e.id == typeId).FirstOrDefault();
                         name = type.name;
                         des = type.description;
                         acr = type.acronym;
                         value = ea.val_decimal;
                         isPercent = type.isActive;
                         paXMLCode = type.paXMLCode ?? "0";
                         visma = type.vismaCode ?? "0";
                         hogia = type.hogiaCode ?? 0;
                         petsec = type.personecCode ?? "0";
                     }
                     EventAddon addon = new EventAddon 
                     {
                         fkEventAddonTypeId= ea.fkEventAddonTypeId.ToString(),
                         paXMLCode=paXMLCode,
                         vismaCode=visma,
                         hogiaCode = hogia,
                         personecCode=petsec,
                         acronym = acr, 
                         description = des,
                         name=name,
                         value = value,
                         isActive = isPercent
                     };

                     addons.Add(addon);
                 }
             }

             return addons;
         }
    }
    
    /// <summary>
    /// Container class for OB information
    /// </summary>
    public class EventOB
    {
        public string name { get; set; }
        public string vismaName { get; set; }
        public string paXMLName { get; set; }
        public int hogiaName { get; set; }
        public string personecName { get; set; }
        public decimal compValue { get; set; }
        public bool isPercent { get; set; }
        public int minutes { get; set; }
        public bool isHoliday { get; set; }
        public string holidayName { get; set; }
        public int fkOBType { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }

    /// <summary>
    /// Container class for work time info.
    /// </summary>
    public class EventHours
    {
        public string name { get; set; }
        public string description { get; set; }
        public string acronym { get; set; }
        public TimeSpan StartTime { get; set; }
        public TimeSpan EndTime { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string fkEventClassTypeId { get; set; }
        public string paXMLCode { get; set; }
        public string vismaCode { get; set; }
        public int hogiaCode { get; set; }
        public string personecCode { get; set; }

        public double Factor { get; set; }

        /// <summary>
        /// Only a StartDate not before EndDate takes the first branch. That span is counted across
        /// midnight and Factor is not applied. Equal dates, which GenerateEventHoursFromEvent
        /// produces for a class whose start and end times match, give 1440.
        /// </summary>
        public int minutes 
        {
            get 
            {
                //ob-timme ender vid midn natt
                if (StartDate >= EndDate)
                    return (int)(EndDate.AddDays(1) - StartDate).TotalMinutes;

                int min = (int)(EndDate - StartDate).TotalMinutes;
                
                //multiple value if there is an factor.
                if (Factor > 1)
                {
                    min = (int)(double.Parse(min.ToString()) * Factor);
                }
                return min;
            }   
        }
    }

    /// <summary>
    /// Container class for Work AddOn
    /// </summary>
    public class EventAddon
    {
        public string name { get; set; }
        public string acronym { get; set; }
        public string description { get; set; }
        public bool isActive { get; set; }
        public string fkEventAddonTypeId { get; set; }
        public string paXMLCode { get; set; }
        public string vismaCode { get; set; }
        public int hogiaCode { get; set; }
        public string personecCode { get; set; }
        public decimal value { get; set; }
    }
}
