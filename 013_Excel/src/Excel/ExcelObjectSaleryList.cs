/*
 * Data containers for a salary export: a list object carries the sheet title, union deal name, OB
 * type names, absence types and one row per person. Each person row holds totals and events, and
 * its Event getter returns them sorted by date. There are two variants. In the original, an
 * event's total subtracts absence hours. The New variant leaves absence out of the total and adds
 * time bank and flex fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Ixnerix.BusinessLogic;
using System.Linq;
using System.Collections.Generic;
using Ixnerix.DataAccessLayer;
namespace Excel
{
    public class ExcelObjectSaleryList
    {

        public ExcelObjectSaleryList()

        {
            // Only the row list is created here; ObTypes and AllAbsenceTypes stay null until the
            // caller sets them.
            list = new List<ExcelObjectSalery>();
        }
        public string Title { get; set; }
        public string UnionDealName { get; set; }
        public List<string> ObTypes { get; set; }
        public List<ExcelObjectSalery> list { get; set; }
        public List<tblAbsence> AllAbsenceTypes { get; set; }

    }
    public class ExcelObjectSaleryListNew
    {

        public ExcelObjectSaleryListNew()

        {
            list = new List<ExcelObjectSaleryNew>();
        }
        public string Title { get; set; }
        public string UnionDealName { get; set; }
        public List<string> ObTypes { get; set; }
        public List<ExcelObjectSaleryNew> list { get; set; }
        public List<tblAbsence> AllAbsenceTypes { get; set; }

    }

    public class ExcelObjectSalery
    {

         /// <summary>
         /// Backs Event; if it is never set, reading Event throws, because OrderBy rejects a null
         /// source.
         /// </summary>
         public List<ExcelObjectEventInfo> _Event;
        public string Id { get; set; }
        public string Fullname { get; set; }
        public List<ExcelObjectEventInfo> Event { get 
        {
            // Each read builds a new sorted copy, so items added to the returned list never reach
            // _Event. EventDate is a string, so this is text order. For example, "10/2" sorts
            // before "9/2".
            return _Event.OrderBy(e => e.EventDate).ToList();
        
        } set { _Event = value; } }
        public decimal Hours { get; set; }
        public decimal TotalHours { get; set; }
        public decimal KalkHours { get; set; }
        public Dictionary<string, decimal> TotalOB { get; set; }
        public decimal TotalYearHours { get; set; }
        public decimal TotalScheduledYearHours { get; set; }

    }
    public class ExcelObjectSaleryNew
    {

        public List<ExcelObjectEventInfoNew> _Event;
        public string Id { get; set; }
        public string Fullname { get; set; }
        public decimal timeBank { get; set; }
        public DateTime timeBankLastUpdate { get; set; }
        public List<ExcelObjectEventInfoNew> Event
        {
            get
            {
                // Same behaviour as the original row: a fresh date-sorted copy on every read, and
                // a throw if _Event is null.
                return _Event.OrderBy(e => e.EventDate).ToList();

            }
            set { _Event = value; }
        }
        public decimal Hours { get; set; }
        public decimal TotalHours { get; set; }
        public decimal KalkHours { get; set; }
        public Dictionary<string, decimal> TotalOB { get; set; }
        public decimal TotalYearHours { get; set; }
        public decimal TotalScheduledYearHours { get; set; }
        public decimal TotalFlex { get; set; }

    }
    public class ExcelObjectEventInfo
    {
        public string EventDate { get; set; }
        public string EventName { get; set; }

        public decimal _hours;
        public decimal Hours { 
            get {
                // A negative stored value reads as 0, while _hours keeps the raw figure.
                if (_hours < 0) { return 0; }
                return _hours; 
            } 
            set { _hours = value; } 
        }
        public decimal TotalHours
        {
            get {
                decimal absenceHours = 0;
                decimal OBhours = 0;

                if (AbsenceHours != null)
                {
                    absenceHours = AbsenceHours.Sum(x => x.Value);
                }
                
                if (TotalOB != null)
                {
                    OBhours = TotalOB.Sum(x => x.Value);
                }

                // Null dictionaries count as 0. Example: Hours 8, OB values 2 and 1, absence 4
                // gives 8 + 3 − 4 = 7. The result can go negative even though Hours cannot.
                return Hours + OBhours - absenceHours;
            }
        }
        public decimal KalkHours { get; set; }
        public Dictionary<string, decimal> TotalOB { get; set; }
        public Dictionary<string, decimal> AbsenceHours { get; set; }

    }

    public class ExcelObjectEventInfoNew
    {
        public string EventDate { get; set; }
        public string EventName { get; set; }

        public decimal _hours;
        public decimal Hours
        {
            get
            {
                if (_hours < 0) { return 0; }
                return _hours;
            }
            set { _hours = value; }
        }
        public decimal TotalHours
        {
            get
            {
                decimal OBhours = 0;

                if (TotalOB != null)
                {
                    OBhours = TotalOB.Sum(x => x.Value);
                }

                // AbsenceHours is not used here. Example: Hours 8 with OB values 2 and 1 gives 11,
                // whatever absence is set.
                return Hours + OBhours ;
            }
        }
        public decimal KalkHours { get; set; }
        public Dictionary<string, decimal> TotalOB { get; set; }
        public Dictionary<string, decimal> AbsenceHours { get; set; }

    }
}
