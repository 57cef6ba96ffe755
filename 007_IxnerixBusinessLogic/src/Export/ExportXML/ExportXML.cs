using System;
using System.Xml.Serialization;

namespace Ixnerix.BusinessLogic.Export.ExportXML
{
    #region Child classes
    /// <summary>
    /// Getters trim, so a stored value with surrounding spaces reads back without them; setting
    /// null makes the getter throw.
    /// </summary>
    public class ExternalEmpoyee
    {
        private string _firstname = "";
        public string firstname
        {
            get { return _firstname.Trim(); }
            set { _firstname = value; }
        }

        private string _lastname = "";
        public string lastname
        {
            get { return _lastname.Trim(); }
            set { _lastname = value; }
        }
    }

    public class Personec
    {
        /// <summary>
        /// Builds a gross transaction with every field other than the arguments fixed, including
        /// WorkingDays 1 and Integration 111. Hyphens are stripped from the social security number,
        /// so "19800101-1234" becomes "198001011234"; a null number throws.
        /// </summary>
        public Personec.Grosstransaction CreateGrosstransaction(
            string socialSecurityNumber,
            string externalEmployeeNumber,
            DateTime startDate,
            DateTime endDate,
            string timeCode,
            decimal amount)
        {
            Personec.Grosstransaction _gross = new Personec.Grosstransaction();
            _gross.SocialSecurityNumber = socialSecurityNumber.Replace("-", "");
            _gross.ExternalEmployeeNumber = externalEmployeeNumber;
            _gross.TransnumberPersonecP = 0;
            _gross.StartDate = startDate;
            _gross.EndDate = endDate;
            _gross.TimeCode = timeCode;
            _gross.Amount = amount;
            _gross.Áprice = 0;
            _gross.Sum = 0;
            _gross.ExternalTransnumber = 0;
            _gross.Mode = 0;
            _gross.Character = 0;
            _gross.Account = "";
            _gross.Origin = 0;
            _gross.WorkingDays = 1;
            _gross.ExtraPayment = 0;
            _gross.Integration = 111;
            return _gross;
        }

        public class Grosstransaction
        {
            #region Properties
            public string SocialSecurityNumber { get; set; }

            public string ExternalEmployeeNumber { get; set; }

            public int TransnumberPersonecP { get; set; }

            public DateTime StartDate { get; set; }

            public DateTime EndDate { get; set; }

            public string TimeCode { get; set; }

            public decimal Amount { get; set; }

            public decimal Áprice { get; set; }

            public decimal Sum { get; set; }

            public int ExternalTransnumber { get; set; }

            public int Mode { get; set; }

            public int Character { get; set; }

            public string Account { get; set; }

            public int Origin { get; set; }

            public int WorkingDays { get; set; }

            public int ExtraPayment { get; set; }

            public int Integration { get; set; }
            #endregion
        }

        public class Absencetransaction
        {
            #region Properties
            public string SocialSecurityNumber { get; set; }

            public string ExternalEmployeeNumber { get; set; }

            public int TransnumberPersonecP { get; set; }

            public DateTime StartDate { get; set; }

            public DateTime EndDate { get; set; }

            public string StartTime { get; set; }

            public string EndTime { get; set; }

            public string AbsenceCode { get; set; }

            public double Extent { get; set; }

            public int Granted { get; set; }

            public int Minutes { get; set; }

            public string Account { get; set; }

            public decimal RowThirteen { get; set; }

            public decimal RowFourteen { get; set; }


            /// <summary>
            /// Fixed-length arrays: three month slots, fourteen first sick-day slots and seven for
            /// days fifteen to twenty-one. Day and hour arrays for the same range are kept at the
            /// same length.
            /// </summary>
            public int[] WorkdaysMonth1To3 { get; set; } = new int[3];

            public int[] SickDay1To14 { get; set; } = new int[14];

            public double[] SickHours1To14 { get; set; } = new double[14];

            public int[] SickDay15To21 { get; set; } = new int[7];

            public double[] SickHours15To21 { get; set; } = new double[7];


            public int RowFourtySix { get; set; }

            public int RowFourtySeven { get; set; }

            public int ExternalTransnumber { get; set; }

            public int Mode { get; set; }

            public int Origin { get; set; }

            public DateTime ChildsBirtdate { get; set; }

            public int RowSixtySix { get; set; }

            public string ChildsName { get; set; }

            public int Transchild { get; set; }

            public int Integtation { get; set; }
            #endregion
        }
    }

    public class PaxML
    {
        public class Tidstransaktioner
        {
            public string anstid { get; set; }

            public string tidkod { get; set; }

            public string timmar { get; set; }

            public string datum { get; set; }

            public string datumfrom { get; set; }

            public string datumtom { get; set; }

            public string omfattning { get; set; }
        }

        public class Arbetstidsschema
        {
            public string anstid { get; set; }

            public string datum { get; set; }

            public string timmar { get; set; }
        }

        public class PaXMLEvent
        {
            public string tidkod { get; set; }

            public string dateStart { get; set; }

            public string dateEnd { get; set; }

            public int minutes { get; set; }
        }
    }

    /// <summary>
    /// Models for the Visma salary import; string fields carry values as the import expects them,
    /// and the field comments state its presence rules.
    /// </summary>
    public class Visma
    {
        /// <summary>
        /// Used  to describe an employee
        /// </summary>
        public class Employee
        {
            private string _EmploymentNo = "";
            /// <summary>
            /// Must contain. Openings within an organisation. 
            /// </summary>
            public string EmploymentNo
            {
                get { return _EmploymentNo.Trim(); }
                set { _EmploymentNo = value; }
            }

            private string _FirstName = "";
            /// <summary>
            /// Should contain. Maximum 30 characters. 
            /// </summary>
            public string FirstName
            {
                get { return _FirstName.Trim(); }
                set { _FirstName = value; }
            }

            private string _Name = "";
            /// <summary>
            /// Should contain. Maximum 30 characters. 
            /// </summary>
            public string Name
            {
                get { return _Name.Trim(); }
                set { _Name = value; }
            }

            private string _PersonalNo = "";
            /// <summary>
            /// Must contain. 12 characters. 
            /// </summary>
            public string PersonalNo
            {
                get { return _PersonalNo.Trim(); }
                set { _PersonalNo = value; }
            }
            /// <summary>
            /// Must contain, hourly salary for employee that should be worked out depending on social security number
            /// </summary>
            public string HourlyWage { get; set; }
            /// <summary>
            /// Must contain, Start date
            /// </summary>
            public string FromDate { get; set; }

            /// <summary>
            /// Should contain after one is registered. End date
            /// </summary>
            public string ToDate { get; set; }

            public string fkUserId { get; set; }
        }

        /// <summary>
        /// SAAMFI Specification "Arbetad tid"
        /// </summary>
        public class NormalWorkingTimes
        {
            /// <summary>
            /// Must contain. Openings within an organisation. 
            /// </summary>
            public string EmploymentNo { get; set; }

            /// <summary>
            /// Must contain.  
            /// </summary>
            public string DateOfReport { get; set; }

            /// <summary>
            /// Should contain. (Högst 06.00 tim)
            /// </summary>
            public string NormalWorkingTimeHours { get; set; }

            /// <summary>
            /// Must be blank. 
            /// </summary>
            public string FlexTimeHours { get; set; }
        }

        /// <summary>
        /// SAAMFI Specification "Övertid och ob-tid" 
        /// </summary>
        public class Times
        {
            /// <summary>
            /// Must contain. Openings within an organisation. 
            /// </summary>
            public string EmploymentNo { get; set; }

            /// <summary>
            /// Must contain.  
            /// </summary>
            public string DateOfReport { get; set; }

            /// <summary>
            /// Must contain. Time code that associates the registered time with a time code in the payroll.
            /// </summary>
            public string TimeCode { get; set; }

            /// <summary>
            /// Must contain. Quantity for this time and time code.
            /// </summary>
            public string SumOfHours { get; set; }

            /// <summary>
            /// Must be blank. 
            /// </summary>
            public string TimeStart { get; set; }

            /// <summary>
            /// Must be blank. 
            /// </summary>
            public string TimeEnd { get; set; }
        }

        /// <summary>
        /// SAAMFI Specification "Tidsposter" 
        /// </summary>
        public class TimeAdjustments
        {
        }

        /// <summary>
        /// SAAMFI Specification "Tidersaldon", "In- and/or out-going time balances"
        /// </summary>
        public class TimeBalances
        {
            /// <summary>
            /// Should be a valid time code.
            /// </summary>
            public string TimeCode { get; set; }

            /// <summary>
            /// Period frameha hour balance.
            /// </summary>
            public string PeriodRegHours { get; set; }

            /// <summary>
            /// Converted period regular hour balance.
            /// </summary>
            public string ConvPeriodRegHours { get; set; }

            /// <summary>
            /// Acceumulated regular hours balance.
            /// </summary>
            public string AccRegHours { get; set; }

            /// <summary>
            /// Converted accumulated regular hours balance.
            /// </summary>
            public string ConvAccRegHours { get; set; }
        }

        /// <summary>
        /// SAAMFI Specification "Utlägg"
        /// </summary>
        public class RegOutlays
        {
        }

        
        /// <summary>
        /// Header fields for the salary data import; the rule next to each field says whether the
        /// import needs it or ignores it.
        /// </summary>
        public class SalaryData
        {
            public string programName { get; set; }//Must contain, fixed value.

            public string version { get; set; }//Must not contain (doesn't provide value to the import)

            public string exportVersion { get; set; }//Must contain, fixed value.

            public string created { get; set; }//Must contain, data
            /// <summary>
            /// <para>Must contain, DataType.</para>
            /// </summary>
            public string type { get; set; }// PayrollTransactions matches payroll system

            public string language { get; set; }//Must not contain (doesn't provide value to the import)

            public string imported { get; set; }//Must not contain (doesn't provide value to the import)

        }
    }
    #endregion
}
