 namespace Ixnerix.BusinessLogic.UrbanAirship.Type
{
    /// <summary>
    /// All comes first, so it is the default value of the enum.
    /// </summary>
    public enum DeviceType
    {
        /// <summary>
        /// Push notification to all devices,
        /// </summary>
        All,
        /// <summary>
        /// Push notification to all android deivces,
        /// </summary>
        Android,
        /// <summary>
        /// Push notification to all ios deivces,
        /// </summary>
        Ios,
    }
}
