/*
 * String-only form of a wizard event. The start and end times and a from and to date are held as
 * unparsed text, next to an array of items identified by string ids.
 */
namespace Ixnerix.BusinessObject.Taxiwizard
{
    /// <summary>
    /// Represents a calendar event
    /// </summary>
    public class EventFromWizardViaAjax
    {
        public ItemFromTaxiWizard[] objs { get; set; }
        public string EventStart { get; set; }
        public string EventEnd { get; set; }
        public string EventName { get; set; }
        public string EventDescription { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
    }
}
