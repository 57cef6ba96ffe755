using System.Linq;

namespace Ixnerix.DataAccessLayer
{
    public partial class tblEvent
    {
        /// <summary>
        /// The driver booked to an event of a bookable item (the user of its first user mapping),
        /// or an empty string when nobody is booked or the mappings are not loaded.
        /// </summary>
        public string BookedToUserId
        {
            get
            {
                tblEventUserMapping mapping = tblEventUserMapping.FirstOrDefault(m => m.tblUsers != null);
                return mapping != null ? mapping.tblUsers.pkId : "";
            }
        }
    }
}
