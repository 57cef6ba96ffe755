/*
 * Pairs a list of wizard events with a from date and a to date.
 */
using System;

namespace Ixnerix.BusinessObject.Taxiwizard
{
    public class EventListFromWizard
    {
        public System.Collections.Generic.List<EventFromWizard> eventList { get; set; }
        public DateTime CreateFromDate { get; set; }
        public DateTime CreateToDate { get; set; }
    }
}
