 namespace Ixnerix.BusinessLogic.UrbanAirship.Type
{
    /// <summary>
    ///     Audienceselector.
    /// </summary>
    public enum AudienceType
    {
        /// <summary>
        /// Push to all Android devices.
        /// </summary>
        Android,
        /// <summary>
        /// Push to all Ios devices.
        /// </summary>
        Ios,
        /// <summary>
        /// Push to a segment.
        /// </summary>
        Segment,
        /// <summary>
        /// Push to an alias
        /// </summary>
        Alias,
        /// <summary>
        /// Push to a tag
        /// </summary>
        Tag,
        /// <summary>
        /// Pushed to a predefined user.
        /// </summary>
        NamedUser,
    }
}
