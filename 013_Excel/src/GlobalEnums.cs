using System.Web;

/// <summary>
/// Holds the shared enums and fixed display values.
/// </summary>
public class GlobalEnums
{
    public GlobalEnums()
    {

    }

    public enum SystemEvents
    {
        MOVE_EVENT = 1,
        DELETE_EVENT = 2,
        CREATE_ROLLING_EVENT = 3,
        CREATE_FIXED_EVENT = 4,
        CREATE_ROLL_REPEATER = 5,
        CREATE_SCHEMA = 6,
        UPDATE_SCHEMA = 7,
        DELETE_UNIT = 8,
        CREATE_BUILDER_SCHEMA = 9
    }

    /// <summary>
    /// Values are ordered by rank and compared numerically. The calendar handler treats anything
    /// below boss (400) as a restricted level, including taxinspector at 50.
    /// </summary>
    public enum UserLevel
    {
        noAccess = 0,
        user = 100,
        boss = 400,
        admin = 500,
        taxinspector = 50
    }

    /// <summary>
    /// Display names share the numeric values of UserLevel, so a level value casts directly to its
    /// name.
    /// </summary>
    public enum UserLevelName
    {
        Ingen = 0,
        Användare = 100,
        Stationsadministratör = 400,
        Administratör = 500,
        Skatteverket = 50
    }

    /// <summary>
    /// Event-type classifications (tblEventTypeClassification ids) that mark an absence event.
    /// </summary>
    public enum eEventType
    {
        ABSENCE = Ixnerix.Common.Constants.EventTypeClassification.ABSENCE_EVENT,
        ICA_ABSENCE = 17
    }

    /// <summary>
    /// How far an absence reaches (the absence option of the absence dialog).
    /// </summary>
    public enum AbsenceType
    {
        Long = Ixnerix.Common.Constants.AbsenceSelectedOption.WHOLE_PERIOD
    }

    /// <summary>
    /// Absence causes (tblAbsence ids) with rules of their own: time off paid from overtime, and
    /// the paid absence stored as a whole event of zero minutes.
    /// </summary>
    public enum AbsenceCause
    {
        OtherAbsencePaid = 2,
        MedicalLeaveWeekend = 9
    }

    public class SystemColors
    {
        /// <summary>
        /// Hex colour given without a leading #.
        /// </summary>
        public static string Absence
        {
            get { return "969596"; }
        }
    }

    public class SystemBackgroundImage
    {
        public static string Absence
        {
            get { return "bgE4.png"; }
        }
    }
}
