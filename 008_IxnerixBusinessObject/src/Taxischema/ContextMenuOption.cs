/*
 * Carries the context of a context-menu action as strings. It holds event, event type, company,
 * user and object identifiers, several dates, and the current user's id, all left unparsed.
 */
namespace Ixnerix.BusinessObject.Taxischema
{
    public class ContextMenuOption
    {
        public string eventId { get; set; }
        public string eventTypeId { get; set; }
        public string companyId { get; set; }
        public string userId { get; set; }
        public string startDate { get; set; }
        public string endDate { get; set; }
        public string eventDate { get; set; }
        public string currentDate { get; set; }
        public string objectId { get; set; }
        public string currentUserId { get; set; }
    }
}
