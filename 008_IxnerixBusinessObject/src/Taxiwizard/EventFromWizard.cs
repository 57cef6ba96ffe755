/*
 * An event whose start and end are TimeSpan values with no date part, plus a name and a
 * description.
 */
using System;

namespace Ixnerix.BusinessObject.Taxiwizard
{
    /// <summary>
    /// Represents a calendar event
    /// </summary>
    public class EventFromWizard
    {
        public TimeSpan EventStart { get; set; }
        public TimeSpan EventEnd { get; set; }
        public string EventName { get; set; }
        public string EventDescription { get; set; }
    }
}
