using System.Linq;

namespace Ixnerix.DataAccessLayer
{
    public partial class tblEvent
    {
        /// <summary>
        /// The event's own description, edited in the taxi context menu ("Redigera pass").
        /// </summary>
        [System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Description
        {
            get
            {
                return _Description;
            }
            set
            {
                ReportPropertyChanging("Description");
                _Description = System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "Description");
                ReportPropertyChanged("Description");
            }
        }
        private global::System.String _Description;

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
