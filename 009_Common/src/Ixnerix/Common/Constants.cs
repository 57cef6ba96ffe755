using System.Web;

namespace Ixnerix.Common
{
    public static partial class Constants
    {
        public static class MoveEventErrors
        {
            /// <summary>
            /// This text is shown to users when a unique-key violation occurs while moving an
            /// event.
            /// </summary>
            public static string UNIQUE_KEY_MSG = "Dubbla pass för användaren, bokning ej genomförd!";
        }

        public static class CreateRollingEventErrors
        {
            public static string UNIQUE_KEY_MSG = "Dubbletter av pass på schema. Kan ej skapa detta schema!";
        }

        public static class CreateFixedEventErrors
        {
            public static string UNIQUE_KEY_MSG = "Dubbletter av pass på schema. Kan ej skapa detta schema!";
        }

        public static class CreateRepeaterErrors
        {
            public static string UNIQUE_KEY_MSG = "Det finns redan ett rullande schema med detta namn, kan ej skapa detta schema!";
        }

        public static class CreateSchemaErrors
        {
            public static string UNIQUE_KEY_MSG = "Det finns redan ett schema med detta namn, kan ej skapa detta schema!";
        }

        public static class CreateBuilderSchemaErrors
        {
            public static string UNIQUE_KEY_MSG = "Det finns redan ett schema med detta namn, kan ej skapa detta schema!";
        }

        public static class UpdateSchemaErrors
        {
            public static string UNIQUE_KEY_MSG = "Det finns redan ett schema med detta namn, kan ej uppdatera schemat!";
        }

        /// <summary>
        /// This is a placeholder name for an event type that has no real name.
        /// </summary>
        public static string EMPTY_EVENTTYPE_NAME = "__Empty";
        public static string DEFAULT_SUCCESS_MSG = "Dina ändringar är nu sparade.";
        public static string DEFAULT_ERROR_MSG = "Ett tekniskt fel har uppstått, försök igen senare!";
        public static string LAST_EXCEPTION_NAME = "LastException";
        /// <summary>
        /// This is a substring matched against database error text to detect unique-constraint
        /// violations, and it must match the wording of the message the database returns.
        /// </summary>
        public static string UNIQUE_KEY_ERROR = "UNIQUE KEY constraint";
        public static string AVALIALBE_SCHEMA_NAME = "Önskeschema";
        public static string AVALIABLE_SCHEMA_URL = "onskeschema.aspx";
        public static string STAFFNEEDS_SCHEMA_URL = "Behovsschema.aspx";

        public static string IXNERIX_STAFFTIMER_COOKIE_NAME = "StaffTimerIxnerix";
        /// <summary>
        /// The default offset is used when no staff-timer cookie value is present.
        /// </summary>
        public static int STAFF_TIMER_OFFSET_DEFAULT = 0;

        public static string IXNERIX_STAFFTIMER_NEW_USER_COOKIE_NAME = "NewStaffTimerIxnerix";
        public static int STAFF_TIMER_USER_DEFAULT = 0;

    }

    public static partial class Constants
    {
        /// <summary>
        /// Different types of schemas/repeatertypes
        /// It is important that the id is same as in the the databse
        /// Table: tblSchemaRepeaterType
        /// </summary>
        public enum SchemaRepeaterTypes
        {
            /// <summary>
            /// These values are stored as ids in tblSchemaRepeaterType, so existing numbers must
            /// not be renumbered.
            /// </summary>
            ROLLING = 1,
            FIXED = 2,
            ROLLINGBYONE = 3,
            STAFFNEEDS = 4,
            REPEATINGEVENT = 5,
            REPEATINGPERSON = 6,
            REPEATINGSCHEMA = 7,
            REPEATINGMESSAGE = 8
        }

        /// <summary>
        /// Maps the same ids as SchemaRepeaterTypes to display names. Any unknown value, including
        /// 0 or a newly added type, yields "Okänd", so new enum members need a case here too.
        /// </summary>
        public static string SchemaRepeaterTypeFromIntToString(int val)
        {
     
            switch (val)
            {
                case 1:
                    return "Rullande Personer";
                case 2:
                    return "FastaTider";
                case 3:
                    return "Rullande Veckor";
                case 4:
                    return "Behov";
                case 5:
                    return "Återkommande pass";
                case 6:
                    return "Återkommande period för person";
                case 7:
                    return "Rullning av helt schema";
                case 8:
                    return "Rullning av meddelande";
                default :
                    return "Okänd";

            }
        }

        /// <summary>
        /// These values act as setting ids. The numbers 12, 29, 33, 36 and 41 are skipped, so
        /// new members need explicit values rather than relying on the sequence.
        /// </summary>
        public enum CompanySettings
        {
            UseFlexSaldo = 1,
            ResetFlexSaldo = 2,
            MaxSaldo = 3,
            MinSaldo = 4,
            AttestAdjustFlexSaldo = 5,
            CurrentUserOnTop = 6,
            /// <summary>
            /// This only applies to todays events
            /// </summary>
            AllowStaffClockForAllUnits = 7, 
            /// <summary>
            /// Number of minutes for a standard work period
            /// Overtime is that are over this time
            /// </summary>
            StandardWorkMinutes = 8,
            SeeAllSchedules = 9,
            SetPersonalSchemaStartDate = 10,
            ExportHogiaOB = 11,
            DefaultAttestTime = 13,
            StandardWorkHours = 14,
            
            /// <summary>
            /// Setting to show if the company want to collect sick leave stuffs.
            /// </summary>
            SickLeave = 15,
            SickLeaveToAdmin = 16,
            SickLeaveToScheduler = 17,
            UserCanOnlyReportTotalSickLeave = 18,
            SickLeaveSms = 19,
            SickLeaveMail = 20,
            SickLeaveInternalMessage = 21,

            AttestWarning = 22,
            AttestWarningHours = 23,

            PreventSms = 24,

            /// <summary>
            /// Show overtime in the popup
            /// </summary>
            UseOvertime = 25,
            /// <summary>
            /// Allow user to write in overtime in the report by user
            /// </summary>
            UserCanOvertime = 26,

            ClockInAttestDefault = 27,
            ClockInBeforeWorkStart = 28,
            ClockInAfterWorkStart = 30,

            ClockOutAttestDefualt = 31,
            ClockOutBeforeWorkEnd = 32,
            ClockOutAfterWorkEnd = 34,

            /// <summary>
            /// 1 = send as Regular THours amount, 2 = send as Hogia timeclass (191)
            /// </summary>
            ExportRegularHoursGrosstransaction = 35,
            /// <summary>
            /// 1 = one grosstransaction, one accounting row (BeloppHogiaOB), 2 = multiple grosstransactions, multiple accounting rows (BeloppHogiaOB) per grosstransaction, 3 = multiple grosstransactions, multipla accounting rows (Belopp) per grosstransaction
            /// </summary>
            ExportTimeClassesGrosstransaction = 37,
            CanChangeJobRequest = 38,

            /// <summary>
            /// This is a numeric option whose meaning depends on the stored value. The values are
            /// listed in the trailing comment.
            /// </summary>
            EventTemplateSortOrder = 39, //1 = sort on StartTime only (no identity number or firstname), 2 = sort on StartTime then by identity number (hide firstname if identity number is empty), 3 = sort on StartTime then by identity number then by firstname, 4 = sort on StartTime then by firstname

            /// <summary>
            /// An empty value means the message is queued. Only 1 turns queuing off.
            /// </summary>
            QueueMail = 40, //1 = don't queue, empty = queue
            QueueSms = 42, //1 = don't queue, empty = queue

            SeeContactInfo=43,//1 = See others contact info, 2 = Don't see any contactinformation
            ExportFlexSchema = 44
        }

        /// <summary>
        /// The values are not in sequential order, so code should compare them by name and not by
        /// assumed ranking.
        /// </summary>
        public enum CompanyStatus
        {
            AktivKund = 100, //Fakturerad och löpande kostnadsfakturering
            EjAktiv = 90, //Ingen prenumeration, löpande kostnader dyker inte upp och inga pengar dras
            InaktiveradKund = 10, //Tidigare kund fakturerad
            Tabort = 5, //Samma som saknad, är man inte nogrann med excelimporten kan vi oklara oss fem år bakåt i tiden
            Wizard = 1, //Under registrering av kunden i backoffice fyller man i en registreringsmall, nya backoffice kan komma med massor av smidiga sätt att hantera nya kunder framöver
            Testar = 2, //Löpande kostnader förs men ingenting dras just nu. Detta förhindrar artificiella ökningar av våra intäkter
        }

        public enum AttestDefault
        {
            Schedual = 0,
            Report = 1,
            Stamp = 2
        }

        public enum EventTypeClassification
        {
            NORMAL_EVENT = 0,
            AVALIABLE_FOR_WORK = 1,
            NOT_AVALIABLE_FOR_WORK = 2,
            HOLIDAY_REQUEST = 3,
            TIME_OFF = 4,
            STAFF_TIMER_CREATED = 5,
            USER_REQUEST_HOLIDAY = 6,
            USER_REQUEST_NOT_AVALIABLE = 7,
            USER_REQUEST_AVALIABLE = 8,
            BOOKABLE_ITEM_EVENT = 9,
            EVENT_CREATED_FROM_USER_REPORT = 10,
            DAILY_MESSAGE = 11,
            ABSENCE_EVENT = 12,
            HOLIDAY = 13,
            GHOST_EVENT = 14,
            BreakTimes = 15,
            StandbyBreak = 16,
            JOUR = 17,
            DEJOUR = 18
        }

        /// <summary>
        /// Eventclass ids 
        /// It is important that the id is same as in the databaset
        /// Table tblEmploymentType
        /// </summary>
        public enum EventClassType
        {
            /// <summary>
            /// These values are ids in tblEmploymentType. Gaps such as 17 and 20–22 match that
            /// table, so new values must not be filled in from the sequence.
            /// </summary>
            Mertid = 2
            , ÖvertidBetalning = 3
            , Restid = 4
            , ÖvertidKomptid = 5
            , Jour = 6
            , AktivJour = 7
            , Extra1 = 8
            , Extra2 = 9
            , Extra3 = 10
            , EDag = 11
            , SovandeJour = 12
            , Kostavdrag = 13
            , FörstaTimmeLarm = 14
            , EfterföljandeTimmeLarm = 15
            , ÖvningMtrlvård = 16
            , Förstabefälsersättning = 18
            , Andrabefälsersättning = 19
            , Vakansersättning10 = 23

        }

        public enum UnionDeal
        {
            HOTEL = 1,
            HANDELS = 2,
            KOMMUNAL = 3
        }

        public enum UserLevel
        {
            /// <summary>
            /// The gaps between levels leave room for comparisons such as level &gt;= Scheduler.
            /// </summary>
            Administrator = 500,
            Scheduler = 400,
            User = 100,
            /// <summary>
            /// The stamp-clock login users (UserManger.CreateStafftimeUsers); below User, so the
            /// user lists that filter on level 100 and up leave them out.
            /// </summary>
            TimeUser = 1
        }

        public static class RequestEventMappingTypeId
        {
            /// <summary>
            /// Holds the GUID keys of the request mapping types, whose names parallel the integer
            /// RequestEventMappingType.
            /// </summary>
            public static string RequestChange = "30DA314F-4FCD-4411-B194-A4116E0F437B";
            public static string RequestBoking = "4D3C4EFD-EED2-476D-880E-D318DCE58C4A";
            public static string RequestSwapByUser = "38D29FAB-6BF1-4088-94AF-F3165CB3ECF1";
            public static string RequestBookingToBookableItem = "6FED107D-EE0D-4F42-9B46-B32FE8BFE245";
            public static string RequestGiveEvent = "1194B30F-A597-4EFD-8785-3393AD9AF72C";
            public static string RequestBokingQueue = "7B1B82A9-E8D1-425B-A185-5AADE0969A48";//Needs booking and can be changed into queue
        }

        public enum RequestEventMappingType
        {
            RequestChange = 1,
            RequestBoking = 2,
            RequestSwapByUser = 3,
            RequestBookingToBookableItem = 4,
            RequestGiveEvent = 5,
            RequestBokingQueue = 6
        }

        public enum ProductTypes
        {
            StaffTimer = 1,
            /// <summary>
            /// Really obsolete
            /// </summary>
            ShowAckTimes = 2,
            AllowTurnOverInputByUsers = 3,
            SingleDayView = 4,
            ProjectTimeReporting = 5,
            CustomerRegister = 6,
            InvoiceTimeReport = 7,
            InvoiceSchema = 8,
            InvoiceBasic = 9,
            MultiSchema = 10,
            /// <summary>
            /// The trailing note reflects how this flag is used for multiple limits on one shift.
            /// </summary>
            Economics = 11,//True if mulitple limits on one shift
            Messages = 12,
            VismaExport = 13,
            PaXmlExport = 14,
            Taxi = 15,
            TimeReport = 16,
            TimeBank = 17,
            TaxiEnhanced = 18,
            HoursToPayroll = 19,
            Schedule = 20,
            ProjectTimeReport = ProjectTimeReporting
        }

        public enum AbsenceSelectedOption 
        {
            TIME_OF_DAY = 1,
            WHOLE_DAY = 2,
            WHOLE_PERIOD =3,
            DATE_RANGE = 4
        }

        public enum FlexTimeTrigger 
        {
            StämplatIn = 1,
            StämplatUt = 2,
            Rapporterat = 3,
            Attesterat = 4,
            TagitBortTid = 5,
            Nollställt = 6,
            Ändrat = 7,
            Inloggad = 8
        }

        /// <summary>
        /// How UserManger.FlexSaldo resets a flex balance: to zero, or into the company's
        /// max/min flex saldo.
        /// </summary>
        public enum FlexTimeReset
        {
            Nollställ = 1,
            MaxMinSaldo = 2
        }

        public enum OvertimeTrigger
        {
            ÖvertidKomptid = 1,
            Kompledighet = 2,
            Ändrat = 3,
            PassBorttaget = 4,
            TimklassBorttagen = 5,
            KompledighetBorttagen = 6
        }


        public enum Absence 
        {
            VAB=1, 
            Semester=2, 
            SjukKarens=3, 
            Tjänsteledighet=4, 
            ÖvrigtLedighet=5, 
            Sjuk80Percent=6, 
            ObetaldFrånvaro=7, 
            Föräldrarledig=8, 
            Kompledig=9
        }
    }
}
