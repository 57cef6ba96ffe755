namespace Ixnerix.BusinessLogic
{
    /// <summary>
    /// Log types of tblLog, as DataAccessLayer.LogManager.AddLogChange/AddLogDelete/AddLogInsert write them.
    /// </summary>
    public enum EventType
    {
        Change = 1,
        Delete = 2,
        New = 3
    }

    /// <summary>
    /// Ids of tblSchemaType (tblSchema.FkSchemaType holds them as text; "2" is the taxi schema).
    /// </summary>
    public enum SchemaType
    {
        Normal = 1,
        SCHEMA = 1,
        Needs = 3
    }

    /// <summary>
    /// Where a stamp-clock action comes from: a trigger id above Staffroom is a stamp in or out
    /// (Constants.FlexTimeTrigger) that moves the flex balance.
    /// </summary>
    public enum ActionOrigEnum
    {
        Staffroom = 0
    }

    /// <summary>
    /// Reasons of manual stamps (ids of tblStaffTimeLoginOutReason), as StaffTimer.Manager acts on them.
    /// </summary>
    public enum FlexGlidtidEnum
    {
        ManualLoginAdmin = 14,
        ManualCreateSchema = 15,
        ManualLogoutLoggedInAdmin = 16,
        ManualLoginOutLoggedOutAdmin = 17,
        ManualPassLoggedIn = 18,
        ManualPassLoggedInWithInactiveSchema = 19,
        ManualPassWithLogin = 20,
        ManualPassWithLogout = 21,
        ManualPassUseOvertime = 22,
        ManualPassUseOvertimeWithInactiveSchema = 23,
        ManualPassSickWithLogin = 24,
        ManualPassSickWithLogout = 25
    }

    /// <summary>
    /// The same ids of tblStaffTimeLoginOutReason, as LogManager words the log text for them.
    /// </summary>
    public enum StaffTimerReasons
    {
        COMP_PositiveEarlyStampedIn = 14,
        COMP_LateStampedIn = 15,
        COMP_EarlyStampedOut = 16,
        COMP_LateStampedOut = 17,
        COMP_PositiveEarlyStampedInAddOneHourAndIncreaseComp = 18,
        COMP_PositiveEarlyStampedInAddOneHourAndAddWorkingTime = 19,
        COMP_PositiveLateStampedOutAddOneHourAndIncreaseComp = 20,
        COMP_PositiveLateStampedOutAddOneHourAddWorkingTime = 21,
        COMP_LateStampedInUseOvertimeDecreaseComp = 22,
        COMP_NegativeEarlyStampedOutUseOvertime = 23,
        ADD_ItemIsSick = 24,
        ADD_ItemIsVAB = 25
    }
}
